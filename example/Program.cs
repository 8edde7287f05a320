/*
 * Walks through the interop components in turn, the way a COM client would use them. It first
 * calls Examples with plain values, Person objects, DataSets and ExpandoObjects shaped like FoxPro
 * objects. Then ThreadRunner runs a program file and a code string on threads, wwSmtp sends mail
 * asynchronously, and the generated SOAP client works with the web store. The Persons DataSet
 * built for AcceptDatSet is sent again at the end as the invoice. An optional first argument names
 * the mail server and an optional second one the web store URL; both default to localhost ports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.ServiceModel;
using System.Threading;
using InteropExamples;
using InteropExamples.WebStoreWcf;
using Westwind;

// Does the COM client's part: calls each component as a FoxPro program would.
class Program
{
    /// <summary>
    /// The members are added dynamically, so Examples gets an object with FirstName, LastName and
    /// Entered members but no Person type behind them.
    /// </summary>
    static dynamic FoxPerson(string first, string last)
    {
        dynamic person = new ExpandoObject();
        person.FirstName = first;
        person.LastName = last;
        person.Entered = DateTime.Now;
        return person;
    }

    static void Main(string[] args)
    {
        var examples = new Examples();
        Console.WriteLine(examples.HelloWorld("Fox"));
        Console.WriteLine(examples.Add(10.5M, 20M));
        Person person = examples.GetPerson();
        Console.WriteLine(person.FirstName + " " + person.LastName + ", " + person.Address.City);
        Person[] persons = examples.GetPersons();
        Console.WriteLine(persons.Length + " persons; AcceptPersons: " + examples.AcceptPersons(persons));

        DataSet entries = examples.GetWebLogEntries();
        // The result must hold a table named TWebLog; if it doesn't, Tables["TWebLog"] gives null
        // and reading Rows throws here.
        foreach (DataRow row in entries.Tables["TWebLog"].Rows)
            Console.WriteLine(row["entered"] + " " + row["title"]);

        var ds = new DataSet();
        DataTable table = ds.Tables.Add("Persons");
        table.Columns.Add("FirstName");
        table.Columns.Add("LastName");
        // Only Entered is typed; the other two columns default to string.
        table.Columns.Add("Entered", typeof(DateTime));
        table.Rows.Add("John", "Doe", DateTime.Now);
        Console.Write(examples.AcceptDatSet(ds));

        var list = new List<object> { FoxPerson("John", "Doe"), FoxPerson("Frank", "Fonzie") };
        Console.Write(examples.AcceptPersonCollection(list));
        Console.WriteLine(examples.PassPerson(list[0]));
        // Shaped like a FoxPro Collection: a Count and an Item that takes a 1-based index, so
        // Item(1) returns list[0].
        dynamic collection = new ExpandoObject();
        collection.Count = list.Count;
        collection.Item = (Func<int, object>) (index => list[index - 1]);
        Console.Write(examples.PassFoxProCollection(collection));
        Console.WriteLine(examples.GetGuid());

        var runner = new ThreadRunner();
        // Creates the program file in the current folder so that the run started next has
        // something to read.
        File.WriteAllText("hello.prg", "? \"Hello from a thread\"");
        // Each run returns an id that keys ActiveThreads; both threads are joined before
        // CleanupThreads so the count printed afterwards reflects finished runs.
        int prgThread = runner.RunPrgOnThread("hello.prg", "prg data");
        int codeThread = runner.RunThreadFromString("? \"Hello from a string\"", "string data", null, null);
        runner.ActiveThreads[prgThread].Join();
        runner.ActiveThreads[codeThread].Join();
        runner.CleanupThreads();
        Console.WriteLine("Active threads: " + runner.ActiveThreads.Count + ", ErrorMessage: " + runner.ErrorMessage);

        var smtp = new wwSmtp { MailServer = args.Length > 0 ? args[0] : "localhost:2525", SenderEmail = "sender@example.com",
            Recipient = "fox@example.com", Subject = "Hello", Message = "Sent from FoxPro" };
        // SendMailAsync returns at once and raises its event on another thread; both handlers set
        // this event, so WaitOne blocks until the send either succeeds or fails.
        var sent = new ManualResetEvent(false);
        smtp.SendComplete += s => { Console.WriteLine("SendComplete"); sent.Set(); };
        smtp.SendError += s => { Console.WriteLine("SendError: " + s.ErrorMessage); sent.Set(); };
        smtp.SendMailAsync();
        sent.WaitOne();

        // A service must already be listening at this URL, or each call below throws a
        // communication exception.
        var store = new WebStoreServiceSoapClient(new BasicHttpBinding(), new EndpointAddress(args.Length > 1 ? args[1] : "http://localhost:8733/webstore"));
        Console.WriteLine(store.UploadInventoryItem(new wws_itemsRow { Sku = "PEN", Description = "Fountain pen", Category = "Office" }));
        Console.WriteLine(store.UploadInventoryItems(new[] { new wws_itemsRow { Sku = "INK", Description = "Blue ink", Category = "Office" } }));
        // Reads back the items uploaded just above; the lookup by Sku only works because PEN was
        // sent first.
        Console.WriteLine(store.DownloadInventoryItem("PEN").Description + ", " + store.GetDescription("INK"));
        Console.WriteLine(store.DownloadInventoryItems("Office").Length + " items, " + store.DownloadInventoryItemsDataSet("Office").Tables[0].Rows.Count + " rows");
        // Uploads the Persons set built earlier as the invoice, with no line item or customer set.
        Console.WriteLine(store.UploadInvoice(ds, null, null));
    }
}
