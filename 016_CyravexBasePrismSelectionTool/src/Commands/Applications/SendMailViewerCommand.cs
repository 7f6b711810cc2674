/*
 * Configure the properties before running. Both CanExecute and Execute defer to the send-mail
 * viewer handlers on CommandContext, and Execute forwards the property values.
 */
using Cyravex.MailInfo;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class SendMailViewerCommand : ApplicationCommand
    {
        public object AdditionalInformations { get; set; }
        /// <summary>
        /// Defaults to true when the caller does not set it.
        /// </summary>
        public bool ViaMailClient { get; set; } = true;
        public MailContexts? MailContext { get; set; }
        public SendMailInfo SendMailInfo { get; set; }

        public override bool CanExecute(object parameter)
        {
            // Without a MailContext the command is disabled and a warning is logged on each check.
            if (!MailContext.HasValue)
            {
                GLog.Warning("Could not send an e-mail, because no context given.", this);
                return false;
            }
            return CommandContext.OnShowSendMailViewerCanExecute();
        }

        public override void Execute(object parameter)
        {
            CommandContext.OnShowSendMailViewerExecute(MailContext, ViaMailClient, AdditionalInformations, SendMailInfo);
        }
    }
}
