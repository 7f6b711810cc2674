/*
 * Each call gets an id straight away, while the send finishes in the background. The SMTP host,
 * port, SSL flag and account are read from configuration on every send, so configuration changes
 * apply to the next mail. States move from Sending to Cancelled, Error or Success, either in the
 * completion callback or when the client throws synchronously.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.TstCloud.Business.Web.Services;
using System;
using System.Collections.Concurrent;
using System.Net.Mail;
using NLog;

namespace Cyravex.SelectionTool.Platform.Siemens.Mail
{
    /// <summary>
    /// Sends mail through an ISmtpClient and keeps each mail's state under a new GUID until
    /// RemoveState is called. The state map is a ConcurrentDictionary, because completion
    /// callbacks come on mail threads.
    /// </summary>
    public class EmailSenderService : IEmailSenderService
    {
        private readonly ITstWebConfiguration _configuration;
        private readonly ISmtpClient _smtpClient;
        private readonly ILogger _logger;
        /// <summary>
        /// Entries accumulate until RemoveState is called. GetState returns null for ids never
        /// issued or already removed.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, EmailState> _emailStates = new ConcurrentDictionary<Guid, EmailState>();

        public EmailSenderService(ITstWebConfiguration configuration, ISmtpClient smtpClient)
        {
            _configuration = configuration;
            _smtpClient = smtpClient;
            _logger = LogManager.GetLogger(nameof(EmailSenderService));
        }

        public Guid SendAsync(MailMessage message)
        {
            var emailId = Guid.NewGuid();
            // The id is registered before the client is called, so it is known from the moment it
            // is returned. A later indexer assignment, in the catch below or in the callback, then
            // replaces Sending.
            _emailStates.TryAdd(emailId, EmailState.Sending);
            _logger.Debug($"sending message with emailId:'{emailId}'...");
            try
            {
                _smtpClient.SendAsync(message, emailId, SendCompletedCallback, _configuration.SupportNotificationSmtpHost, _configuration.SupportNotificationSmtpPort, _configuration.SupportNotificationEnableSsl, _configuration.SupportNotificationSmtpAccountUser, _configuration.SupportNotificationSmtpAccountPsw);
            }
            catch (Exception e)
            {
                // A synchronous failure still returns the id, so the caller sees Error through
                // GetState instead of getting an exception.
                _emailStates[emailId] = EmailState.Error;
                _logger.Error(e, "SmtpClient SendAsync failed");
            }

            return emailId;
        }

        private void SendCompletedCallback(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // UserState is the emailId passed as userToken in SendAsync. That is how the callback
            // finds its entry.
            var emailId = (Guid)e.UserState;
            // Cancellation is checked before Error, so a cancelled send that also carries an
            // exception is recorded as Cancelled.
            if (e.Cancelled)
            {
                _emailStates[emailId] = EmailState.Cancelled;
                _logger.Debug($"sending message is canceled emailId:'{emailId}' ");
            } else if (e.Error != null)
            {
                _emailStates[emailId] = EmailState.Error;
                _logger.Error(e.Error,$"ERROR at sending message with emailId:'{emailId}'");
            }
            else
            {
                _emailStates[emailId] = EmailState.Success;
                _logger.Info($"message with emailId:'{emailId}' sent.");
            }
        }

        public EmailState? GetState(Guid guid)
        {
            // Null means "unknown id", which is distinct from any real state.
            return _emailStates.TryGetValue(guid, out var state) ? state : (EmailState?)null;
        }

        public void RemoveState(Guid guid)
        {
            _emailStates.TryRemove(guid, out _);
        }
    }
}
