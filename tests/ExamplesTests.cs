/*
 * Checks the Examples methods against fixed results: plain values, Person objects, a web log read
 * back from a SQLite file the test builds, a DataSet listing, and ExpandoObjects shaped like
 * FoxPro objects and collections. The web log test needs the sqlite3 command-line tool on the path
 * and a Weblog.sql schema file in the working folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using InteropExamples;
using Xunit;

public class ExamplesTests
{
    Examples examples = new Examples();

    /// <summary>
    /// Only the last name and date vary, so the expected strings can be built from them.
    /// </summary>
    static dynamic FoxPerson(string last, DateTime entered)
    {
        dynamic person = new ExpandoObject();
        person.FirstName = "John";
        person.LastName = last;
        person.Entered = entered;
        return person;
    }

    [Fact]
    public void SimpleValues()
    {
        Assert.Equal("It's a helluva World, Fox", examples.HelloWorld("Fox"));
        Assert.Equal(30.5M, examples.Add(10.5M, 20M));
        // Two calls must differ, so GetGuid has to make a new value on each call.
        Assert.NotEqual(examples.GetGuid(), examples.GetGuid());
    }

    [Fact]
    public void PersonsGoBothWays()
    {
        Person person = examples.GetPerson();
        Assert.Equal("Doe Paia Sample Lane", person.LastName + " " + person.Address.City + " " + person.Address.Street);
        Person[] persons = examples.GetPersons();
        Assert.Equal("Haiku", persons[1].Address.City);
        Assert.Equal(2, examples.AcceptPersons(persons));
        // A null array counts as zero persons and does not throw.
        Assert.Equal(0, examples.AcceptPersons(null));
    }

    [Fact]
    public void GetWebLogEntriesReturnsNewest20OfType1()
    {
        // Removes any earlier database so the script below starts from the schema alone.
        File.Delete("Weblog.db");
        string sql = File.ReadAllText("Weblog.sql");
        var start = new DateTime(2026, 1, 1);
        // Thirty entries one day apart: i divisible by 3 (0, 3, …, 27) gets entrytype 2 and the
        // other 20 get type 1. That makes exactly 20 type-1 rows, and the newest entry, t29 (29 %
        // 3 = 2), is one of them.
        for (int i = 0; i < 30; i++)
            sql += string.Format("insert into blog_entries (title, entrytype, entered) values ('t{0}', {1}, '{2:yyyy-MM-dd HH:mm:ss}');\n",
                i, i % 3 == 0 ? 2 : 1, start.AddDays(i));
        // Feeds the script through standard input; closing it ends the input, so sqlite3 exits and
        // WaitForExit returns.
        Process sqlite = Process.Start(new ProcessStartInfo("sqlite3", "Weblog.db") { RedirectStandardInput = true, UseShellExecute = false });
        sqlite.StandardInput.Write(sql);
        sqlite.StandardInput.Close();
        sqlite.WaitForExit();

        DataTable table = examples.GetWebLogEntries().Tables["TWebLog"];
        Assert.Equal(20, table.Rows.Count);
        Assert.Equal("t29", table.Rows[0]["title"]);
        for (int i = 1; i < 20; i++)
        {
            // The boxed value must be a long, because SQLite integer columns come back as Int64.
            Assert.Equal(1L, table.Rows[i]["entrytype"]);
            Assert.True((DateTime) table.Rows[i - 1]["entered"] > (DateTime) table.Rows[i]["entered"]);
        }
    }

    [Fact]
    public void AcceptDatSetListsEachRow()
    {
        var ds = new DataSet();
        DataTable table = ds.Tables.Add();
        table.Columns.Add("FirstName");
        table.Columns.Add("LastName");
        table.Columns.Add("Entered", typeof(DateTime));
        table.Rows.Add("John", "Doe", new DateTime(2026, 5, 1));
        // A DBNull first name prints as nothing, so the second line starts with a space; TrimEnd
        // drops a trailing \r when lines end in CRLF.
        table.Rows.Add(DBNull.Value, "Fonzie", new DateTime(2026, 5, 2));
        Assert.Equal(" Fonzie - Entered on: " + new DateTime(2026, 5, 2), examples.AcceptDatSet(ds).Split('\n')[1].TrimEnd());
    }

    [Fact]
    public void DynamicFoxProObjects()
    {
        var entered = new DateTime(2026, 5, 1);
        var list = new List<object> { FoxPerson("Doe", entered), FoxPerson("Fonzie", entered) };
        Assert.Equal("2 persons|John Doe " + entered.ToString("d") + "|John Fonzie " + entered.ToString("d") + "|",
            examples.AcceptPersonCollection(list).Replace(Environment.NewLine, "|"));
        // PassPerson uses the default DateTime text, while AcceptPersonCollection above expects
        // the short date format "d".
        Assert.Equal("Doe " + entered, examples.PassPerson(list[0]));

        dynamic collection = new ExpandoObject();
        collection.Count = list.Count;
        // Item is 1-based like a FoxPro collection: Item(1) gives list[0].
        collection.Item = (Func<int, object>) (index => list[index - 1]);
        Assert.Equal("Doe " + entered + "|Fonzie " + entered + "|", examples.PassFoxProCollection(collection).Replace(Environment.NewLine, "|"));
        // With Count at zero, the result must be an empty string.
        collection.Count = 0;
        Assert.Equal("", examples.PassFoxProCollection(collection));
    }
}
