/*
 * Carries the data for a mail: a button text id, the attachment type, the subject and the body,
 * all fixed at construction, plus a dictionary from name to stream that callers fill afterwards.
 */
namespace Cyravex.MailInfo
{
    using System.Collections.Generic;
    using System.IO;

    public class SendMailInfo
    {
        public SendMailInfo(string buttonTextId, AttachmentTypes attachmentType, string mailSubject, string mailBody)
        {
            this.ButtonTextId = buttonTextId;
            this.AttachmentType = attachmentType;
            this.MailSubject = mailSubject;
            this.MailBody = mailBody;
        }

        public AttachmentTypes AttachmentType { get; }

        public Dictionary<string, Stream> Attachments { get; } = new Dictionary<string, Stream>();

        public string ButtonTextId { get; }

        public string MailBody { get; }

        public string MailSubject { get; }
    }
}
