/*
 * Plain data types; each new Person gets an empty Address, so Address.City can be read without a
 * null check.
 */
namespace InteropExamples
{
    public class Person
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Address Address { get; set; }

        public Person()
        {
            Address = new Address();
        }
    }

    public class Address
    {
        public string Street { get; set; }
        public string City { get; set; }
    }
}
