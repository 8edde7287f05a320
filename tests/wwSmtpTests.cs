/*
 * Tests wwSmtp against a small SMTP server run on a loopback thread, and against a port where
 * nothing listens. Both event handlers write the event's name into fired and set done. That lets a
 * test wait on done for an asynchronous send and then see which event ran.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Westwind;
using Xunit;

public class wwSmtpTests
{
    string fired;
    ManualResetEvent done = new ManualResetEvent(false);

    wwSmtp NewSmtp(int port)
    {
        var smtp = new wwSmtp { MailServer = "127.0.0.1:" + port, SenderEmail = "sender@example.com",
            Recipient = "fox@example.com", Subject = "Greetings", Message = "Hello from FoxPro" };
        smtp.SendComplete += s => { fired = "SendComplete"; done.Set(); };
        smtp.SendError += s => { fired = "SendError"; done.Set(); };
        return smtp;
    }

    [Fact]
    public void SendMailAsyncDeliversAndRaisesSendComplete()
    {
        // Port 0 gets a free port, and the listener stays open so SmtpClient can connect to it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string received = "";
        var server = new Thread(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                var reader = new StreamReader(client.GetStream());
                var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                // Sends a greeting, then answers 250 to each command until QUIT. After DATA it
                // sends 354, collects message lines up to the lone dot, and then answers 250 for
                // the message.
                writer.WriteLine("220 localhost");
                // received is written on this thread and read only after server.Join, which makes
                // those writes visible to the test thread.
                for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                {
                    received += line + "\n";
                    if (line.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go ahead");
                        for (line = reader.ReadLine(); line != "."; line = reader.ReadLine())
                            received += line + "\n";
                    }
                    writer.WriteLine("250 OK");
                }
                writer.WriteLine("221 bye");
            }
        });
        server.Start();

        NewSmtp(((IPEndPoint) listener.LocalEndpoint).Port).SendMailAsync();
        // The ten-second limit makes a stuck send fail the test instead of hanging it.
        Assert.True(done.WaitOne(10000));
        Assert.Equal("SendComplete", fired);
        server.Join();
        listener.Stop();
        Assert.Contains("RCPT TO:<fox@example.com>", received);
        Assert.Contains("Subject: Greetings", received);
        Assert.Contains("Hello from FoxPro", received);
    }

    [Fact]
    public void SendMailToAClosedPortRaisesSendError()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint) listener.LocalEndpoint).Port;
        // Stopping the listener leaves a known port with nothing accepting, so the connect in
        // SendMail fails.
        listener.Stop();

        wwSmtp smtp = NewSmtp(port);
        // SendMail raises SendError on this thread before returning false, so fired is already set
        // without waiting on done.
        Assert.False(smtp.SendMail());
        Assert.Equal("SendError", fired);
        Assert.NotEmpty(smtp.ErrorMessage);
    }
}
