using System;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Threading;

namespace Westwind
{
    /// <summary>
    /// Sends a message through an SMTP server. COM clients are told how it went
    /// through the IwwSmtpEvents events.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComSourceInterfaces(typeof(IwwSmtpEvents))]
    [ComVisible(true)]
    public class wwSmtp
    {
        /// <summary>
        /// The mail server as "host" or "host:port"
        /// </summary>
        public string MailServer { get; set; }

        public string SenderEmail { get; set; }

        public string Recipient { get; set; }

        public string Subject { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Error message if sending fails
        /// </summary>
        public string ErrorMessage { get; set; }

        public event delSmtpNativeEvent SendComplete;

        public event delSmtpNativeEvent SendError;

        public bool SendMail()
        {
            try
            {
                string[] server = MailServer.Split(':');
                using (SmtpClient client = new SmtpClient(server[0], server.Length > 1 ? int.Parse(server[1]) : 25))
                    client.Send(SenderEmail, Recipient, Subject, Message);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.GetBaseException().Message;
                SendError?.Invoke(this);
                return false;
            }

            SendComplete?.Invoke(this);
            return true;
        }

        /// <summary>
        /// Sends on a new thread; SendComplete or SendError tells how it went.
        /// </summary>
        public void SendMailAsync()
        {
            new Thread(() => SendMail()).Start();
        }
    }
}
