using System;
using System.Net.Mail;

namespace Cyravex.Business.SelectionTool.Services;

/// <summary>
/// Supports asynchronous email sending.
/// </summary>
public interface IEmailSenderService
{
    /// <summary>
    /// Sends an email to the specified SMTP host.
    /// </summary>
    /// <returns> The guid to track the email sending process. Default guid value will be returned if email sending failed. </returns>
    /// <param name="message">An instance of the MailMessage class that contains the message to send.</param>
    public Guid SendAsync(MailMessage message);

    /// <summary>
    /// Gets the state of an email.
    /// </summary>
    /// <param name="guid"> The guid </param>
    /// <returns> The current sending state of the email, or EmailState.Success if there was no state to find.</returns>
    public EmailState? GetState(Guid guid);

    /// <summary>
    /// Removes an email state from the the internal dictionary.
    /// </summary>
    /// <param name="guid"> The guid </param>
    public void RemoveState(Guid guid);
}
