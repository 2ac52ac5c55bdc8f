using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using comet;
using Xunit;

namespace Comet.Mail.Tests
{
    public class MailTests
    {
        // MailModule.EmailHelperSet (private, in a WPF window that cannot load here) fills EmailHelper
        // and sends through it; these lines follow it statement for statement, with the
        // attachments added to EmailHelper.mailMessage. The server is the test's own listener.
        [Fact]
        public void SendsMailWithTwoAttachmentsThroughEmailHelper()
        {
            string dir = Path.Combine(Path.GetTempPath(), "comet-mail-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string a = Path.Combine(dir, "page1.jpg"), b = Path.Combine(dir, "page2.pdf");
            File.WriteAllText(a, "first attachment");
            File.WriteAllText(b, "second attachment");

            var server = new TinySmtpServer();
            EmailHelper.mailMessage = new MailMessage();
            EmailHelper.mailMessage.To.Add("reader@example.test");
            EmailHelper.mailMessage.From = new MailAddress("sender@example.test");
            EmailHelper.mailMessage.Subject = "scans";
            EmailHelper.mailMessage.Body = "<p>two pages</p>";
            EmailHelper.mailMessage.IsBodyHtml = true;
            EmailHelper.mailMessage.BodyEncoding = Encoding.UTF8;
            EmailHelper.mailMessage.Priority = MailPriority.Normal;
            EmailHelper.mailMessage.Attachments.Add(new Attachment(a));
            EmailHelper.mailMessage.Attachments.Add(new Attachment(b));
            EmailHelper.mSenderServerHost = server.Host;
            EmailHelper.mSenderUsername = "sender@example.test";
            EmailHelper.mSenderPassword = "secret";
            EmailHelper.mSenderPort = server.Port;
            EmailHelper.mEnableSsl = false;
            EmailHelper.mEnablePwdAuthentication = true;

            EmailHelper.smtpClient = new SmtpClient();
            EmailHelper.smtpClient.Host = EmailHelper.mSenderServerHost;
            EmailHelper.smtpClient.Port = EmailHelper.mSenderPort;
            EmailHelper.smtpClient.EnableSsl = EmailHelper.mEnableSsl;
            EmailHelper.smtpClient.UseDefaultCredentials = false;
            NetworkCredential networkCredential = new NetworkCredential(EmailHelper.mSenderUsername, EmailHelper.mSenderPassword);
            EmailHelper.smtpClient.Credentials = networkCredential.GetCredential(EmailHelper.smtpClient.Host, EmailHelper.smtpClient.Port, "NTLM");
            EmailHelper.smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            EmailHelper.smtpClient.Send(EmailHelper.mailMessage);
            EmailHelper.mailMessage.Dispose();

            string data = server.Received.Wait(10000) ? server.Received.Result : null;
            Assert.NotNull(data);
            Assert.Contains("<reader@example.test>", server.Recipients);
            Assert.Contains("scans", data);
            Assert.Contains("page1.jpg", data);
            Assert.Contains("page2.pdf", data);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("first attachment")), data);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("second attachment")), data);
            Directory.Delete(dir, true);
        }

        // An empty recipient is refused when the message is built, before any server is asked;
        // EmailHelperSet's outer catch reports it.
        [Fact]
        public void EmptyAddressIsRefused()
        {
            EmailHelper.mailMessage = new MailMessage();
            Assert.ThrowsAny<ArgumentException>(() => EmailHelper.mailMessage.To.Add(""));
            Assert.Empty(EmailHelper.mailMessage.To);
        }

        /// <summary>One-connection SMTP listener on the loopback address that records the envelope and DATA.</summary>
        private sealed class TinySmtpServer
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly List<string> Recipients = new List<string>();
            public readonly Task<string> Received;
            public string Host { get { return IPAddress.Loopback.ToString(); } }
            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public TinySmtpServer()
            {
                listener.Start();
                Received = Task.Run(() => Serve());
            }

            private string Serve()
            {
                string data = null;
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 localhost");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string cmd = line.ToUpperInvariant();
                        if (cmd.StartsWith("EHLO")) { writer.WriteLine("250-localhost"); writer.WriteLine("250 AUTH PLAIN LOGIN"); }
                        else if (cmd.StartsWith("AUTH LOGIN"))
                        {
                            for (int n = line.Split(' ').Length > 2 ? 1 : 2; n > 0; n--) { writer.WriteLine("334 "); reader.ReadLine(); }
                            writer.WriteLine("235 ok");
                        }
                        else if (cmd.StartsWith("AUTH PLAIN"))
                        {
                            if (line.Split(' ').Length < 3) { writer.WriteLine("334 "); reader.ReadLine(); }
                            writer.WriteLine("235 ok");
                        }
                        else if (cmd.StartsWith("RCPT TO:")) { Recipients.Add(line.Substring(8).Trim()); writer.WriteLine("250 ok"); }
                        else if (cmd == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            var sb = new StringBuilder();
                            while ((line = reader.ReadLine()) != null && line != ".") sb.Append(line).Append("\r\n");
                            data = sb.ToString();
                            writer.WriteLine("250 queued");
                        }
                        else if (cmd == "QUIT") { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                }
                listener.Stop();
                return data;
            }
        }
    }
}
