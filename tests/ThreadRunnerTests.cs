/*
 * Checks Westwind.ThreadRunner. Each run returns an id that keys ActiveThreads, so a test can Join
 * that thread before looking at output or ErrorMessage. Without a server name, the output matches
 * the text ThreadRun.ThreadRunner writes, which the first test catches by swapping Console.Out.
 * RecordingServer is created by the runner from its name, and the method name comes along with it.
 */
using System;
using System.IO;
using System.Threading;
using Westwind;
using Xunit;

public class RecordingServer
{
    /// <summary>
    /// Static because the runner makes its own RecordingServer instance, which the test never gets
    /// hold of.
    /// </summary>
    public static string Received;

    public bool Record(object data, string prgFile)
    {
        Received = data + " " + prgFile;
        return true;
    }

    public bool Wait(object data, string prgFile)
    {
        // Stays busy long enough that a CleanupThreads call 200 ms after the start still finds
        // this thread running.
        Thread.Sleep(500);
        return Record(data, prgFile);
    }
}

public class ThreadRunnerTests
{
    ThreadRunner runner = new ThreadRunner();

    [Fact]
    public void RunsProgramFilesAndCodeOnThreads()
    {
        File.WriteAllText("hello.prg", "? \"Hello\"");
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // Console.SetOut is process-wide, so output from both threads lands in the StringWriter
        // until it is restored after both Joins.
        Console.SetOut(output);
        int prgThread = runner.RunPrgOnThread("hello.prg", "prg data");
        int codeThread = runner.RunThreadFromString("? \"World\"", "code data", null, null);
        runner.ActiveThreads[prgThread].Join();
        runner.ActiveThreads[codeThread].Join();
        Console.SetOut(console);

        Assert.Contains("prg data:" + Environment.NewLine + "? \"Hello\"", output.ToString());
        Assert.Contains("code data:" + Environment.NewLine + "? \"World\"", output.ToString());
        Assert.Null(runner.ErrorMessage);
        runner.CleanupThreads();
        Assert.Empty(runner.ActiveThreads);
    }

    [Fact]
    public void RunsGivenServerAndMethod()
    {
        // Server and method names are the third and fourth arguments; Record gets the data first
        // and the program file name second.
        runner.ActiveThreads[runner.RunPrgOnThread("some.prg", "data", "RecordingServer", "Record")].Join();
        Assert.Equal("data some.prg", RecordingServer.Received);
    }

    [Fact]
    public void CleanupThreadsKeepsWaitingThreads()
    {
        int id = runner.RunPrgOnThread("waited.prg", "data", "RecordingServer", "Wait");
        Thread.Sleep(200);
        // The waiting thread is still alive, so cleanup must keep its entry, or the lookup on the
        // next line would fail.
        runner.CleanupThreads();
        runner.ActiveThreads[id].Join();
        Assert.Equal("data waited.prg", RecordingServer.Received);
    }

    [Fact]
    public void ErrorMessageTellsWhyARunFailed()
    {
        // A server class without a usable run method must still end the thread and leave an
        // ErrorMessage.
        runner.ActiveThreads[runner.RunPrgOnThread("some.prg", null, "System.String", null)].Join();
        Assert.NotNull(runner.ErrorMessage);
        runner.ActiveThreads[runner.RunPrgOnThread("missing.prg", null)].Join();
        Assert.Equal("File not found: missing.prg", runner.ErrorMessage);
        runner.ActiveThreads[runner.RunThreadFromString("? 1", null, null, "NoSuchMethod")].Join();
        Assert.Contains("NoSuchMethod", runner.ErrorMessage);
    }

    [Fact]
    public void AbortThreadTakesKnownIdsOnly()
    {
        int id = runner.RunThreadFromString("? 1", null, null, null);
        // The first abort removes the id, so a second abort of the same id returns false.
        Assert.True(runner.AbortThread(id));
        Assert.False(runner.ActiveThreads.ContainsKey(id));
        Assert.False(runner.AbortThread(id));
    }
}
