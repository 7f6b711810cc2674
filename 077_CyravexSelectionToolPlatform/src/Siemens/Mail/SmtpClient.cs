/*
 * Real ISmtpClient that sends through System.Net.Mail. Each call builds a new client from the
 * given host, port, SSL flag and credentials, attaches the handler, and starts an asynchronous
 * send. The userToken comes back as UserState in the completion arguments.
 */
using System.Net;
using System.Net.Mail;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Siemens.Mail
{
    public class SmtpClient : ISmtpClient
    {
        public void SendAsync(MailMessage message, object userToken, SendCompletedEventHandler sendCompleted, string smtpHost, int port, bool enableSsl, string userName, string password)
        {

            var client = new System.Net.Mail.SmtpClient(smtpHost)
                         {
                             Port = port,
                             EnableSsl = enableSsl,
                             Credentials = new NetworkCredential(userName, password)
                         };

            // The handler is attached before sending so that completion always reaches it.
            client.SendCompleted += sendCompleted;
            client.SendAsync(message, userToken);
        }
    }
}
