using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Westwind.Utilities.Data;

namespace InteropExamples
{
    public class Examples
    {
        /// <summary>
        /// Simple string and return value.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string HelloWorld(string name)
        {
            return "It's a helluva World, " + name;
        }

        /// <summary>
        /// Simple ping for multiple parameters, numeric return.
        /// </summary>
        /// <param name="number1"></param>
        /// <param name="number2"></param>
        /// <returns></returns>
        public decimal Add(decimal number1, decimal number2)
        {
            return number1 + number2;
        }

        /// <summary>
        /// Show receiving a custom .NET type
        /// </summary>
        /// <returns></returns>
        public Person GetPerson()
        {
            return new Person()
            {
                FirstName = "John",
                LastName = "Doe",
                Address = 
                {
                    City="Paia", Street="Sample Lane"
                }
            };
        }

        /// <summary>
        /// Sends a strongly typed list/array to FoxPro
        /// </summary>
        /// <returns></returns>
        public Person[] GetPersons()
        {

            List<Person> persons = new List<Person>();

            Person person = new Person();
            person.FirstName = "John";
            person.LastName = "Doe";
            person.Address.City = "Paia";
            person.Address.Street = "Sample Lane";
            persons.Add(person);


            person = new Person();
            person.FirstName = "Frank";
            person.LastName = "Fonzie";
            person.Address.City = "Haiku";
            person.Address.Street = "112 Example Street";
            persons.Add(person);
            
            return persons.ToArray();
        }

        /// <summary>
        /// Demonstrates sending an array of objects to .NET 
        /// </summary>
        /// <param name="persons"></param>
        /// <returns></returns>
        public int AcceptPersons(Person[] persons)
        {
            // A null array counts as 0, the same as an empty one.
            if (persons == null)
                return 0;

            return persons.Length;
        }

        
        public DataSet GetWebLogEntries()
        {
            Westwind.Utilities.Data.SqlDataAccess data = new SqlDataAccess("server=.;database=Weblog;integrated security=true");
            
            // Returns the 20 newest entries of type 1 in a table named "TWebLog". The type is
            // passed as a parameter, not spliced into the SQL.
            DataSet ds = data.ExecuteDataSet("TWebLog", "select top 20 * from blog_entries where entrytype=@entryType order by entered Desc",
                           data.CreateParameter("@entryType", 1));
            return ds;

        }

        public string AcceptDatSet(DataSet ds)
        {
            StringBuilder sb = new StringBuilder();
            
            // Only the first table is read; a DataSet with no tables makes Tables[0] throw.
            foreach(DataRow row in ds.Tables[0].Rows)
            {
                // A DBNull name becomes null through "as string" and prints as empty text, but a
                // DBNull Entered makes the DateTime cast throw.
                sb.AppendLine( string.Format("{0} {1} - Entered on: {2}", row["FirstName"] as string, row["LastName"] as string, (DateTime) row["Entered"]) );
            }

            return sb.ToString();
        }


        /// <summary>
        /// Demonstrates passing a collection and accessing it as dynamic instances
        /// through the IEnumerator interface.
        /// </summary>
        /// <param name="persons"></param>
        /// <returns></returns>
        public string AcceptPersonCollection(dynamic persons)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(persons.Count + " persons");

            foreach (dynamic person in persons)
            {                
                string first = person.FirstName;
                string last = person.LastName;
                // The dynamic value is converted to DateTime at runtime, and that conversion
                // throws if it can't be made.
                DateTime entered = person.Entered;
                
                sb.AppendLine(first + " " + last + " " + entered.ToString("d"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Passes a strongly typed object and accesses
        /// using dynamic calls that simulate the collection
        /// item access.
        /// </summary>
        /// <param name="person"></param>
        /// <returns></returns>
        public string PassPerson(dynamic person)
        {
            // Members are resolved at runtime, so a missing LastName or Entered throws only when
            // called.
            return person.LastName + " " + person.Entered.ToString();
        }


        /// <summary>
        /// Access a strongly typed item collection, but accessing as a dynamic
        /// collection. Demonstrates manipulation of a collection that 
        /// doesn't implement IEnumerable or an indexed collection from
        /// a collection.
        /// </summary>
        /// <param name="persons"></param>
        /// <returns></returns>
        public string PassFoxProCollection(dynamic persons)
        {
            StringBuilder sb = new StringBuilder();

            int x = 1;
            // Walks items 1 through Count inclusive, since this collection is indexed from 1.
            // Count is re-read on every pass, so a collection of 0 items adds no lines.
            while (persons.Count >= x)
            {
                // Item is called late-bound because the collection is reached only through dynamic
                // calls.
                dynamic person = persons.Item(x);

                sb.AppendLine(person.LastName + " " + person.Entered.ToString());

                x++;
            }
  

            return sb.ToString();
        }

        /// <summary>
        /// Returns back a Guid Value
        /// </summary>
        /// <returns></returns>
        public Guid GetGuid()
        {
            return Guid.NewGuid();
        }
    }
}
