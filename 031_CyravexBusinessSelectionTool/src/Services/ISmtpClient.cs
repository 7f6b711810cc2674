using System.Net.Mail;

namespace Cyravex.Business.SelectionTool.Services;

/// <summary>
/// Allows asynchronous sending of email messages to the specified SMTP host for delivery.
/// </summary>
public interface ISmtpClient
{
    /// <summary>
    /// Sends an email message to the specified SMTP host
    /// using the credentials of current user.
    /// </summary>
    /// <param name="message">An instance of the MailMessage class that contains the message to send.</param>
    /// <param name="userToken">A Object that contains information about this asynchronous send operation.
    /// Information is contained in the SendCanceled object.</param>
    /// <param name="sendCompleted">A SendCompletedEventHandler that is invoked when the send operation completes.</param>
    /// <param name="smtpHost">The SMTP server host.</param>
    /// <param name="port">The SMTP server port.</param>
    /// <param name="enableSsl">Indicates if the SMTP server is secured with SSL.</param>
    /// <param name="userName">The name of the SMTP account user.</param>
    /// <param name="password">The password of the SMTP account user.</param>
    /// <exception cref="T:System.InvalidOperationException">
    /// A previous call to System.Net.Mail.SmtpClient.SendAsync() or System.Net.Mail.SmtpClient.Send() is not complete.
    /// </exception>
    /// <exception cref="T:System.Net.Mail.SmtpException">
    /// This System.Net.Mail.SmtpClient.SendAsync(System.Net.Mail.MailMessage,System.Object) could not
    /// send e-mail.
    /// </exception>
    public void SendAsync(
        MailMessage message, object userToken, SendCompletedEventHandler sendCompleted,
        string smtpHost, int port, bool enableSsl, string userName, string password);
}
