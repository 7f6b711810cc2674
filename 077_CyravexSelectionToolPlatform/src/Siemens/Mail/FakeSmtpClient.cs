/*
 * Test double for ISmtpClient. It sends nothing and ignores the SMTP parameters. It calls the
 * completion handler synchronously, choosing the result by a case-insensitive search of the body.
 * A body containing "cancelled" reports a cancellation with an exception, one containing "error"
 * reports a failure, and any other body reports success. The caller's userToken is passed back as
 * the state each time.
 */
using System.ComponentModel;
using System.Net.Mail;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Siemens.Mail
{
    public class FakeSmtpClient : ISmtpClient
    {
        private enum SendingState
        {
            Success,
            Error,
            Cancelled
        }

        public void SendAsync(MailMessage message, object userToken, SendCompletedEventHandler sendCompleted, string smtpHost, int port, bool enableSsl, string userName, string password)
        {
            // "cancelled" is tested first, so a body containing both words reports a cancellation.
            if (message.Body.ToUpperInvariant().Contains(SendingState.Cancelled.ToString().ToUpperInvariant()))
            {
                sendCompleted.Invoke(this, new AsyncCompletedEventArgs(new System.Exception(SendingState.Error.ToString()), true, userToken));
            } else if (message.Body.ToUpperInvariant().Contains(SendingState.Error.ToString().ToUpperInvariant()))
            {
                sendCompleted.Invoke(this, new AsyncCompletedEventArgs(new System.Exception(SendingState.Error.ToString()), false, userToken));
            }
            else
            {
                sendCompleted.Invoke(this, new AsyncCompletedEventArgs(null, false, userToken));
            }
        }

    }
}
