/*
 * Message that carries one or more MailMessage objects to be sent, plus a flag for sending them
 * through a mail client.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Mail;
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.Messages;

public class SendMailTechMessage : Message
{
    public IEnumerable<MailMessage> Mails { get; private set; }
    /// <summary>
    /// DefaultValueAttribute is only metadata and does not initialise the property; a new message
    /// starts with false unless something sets it.
    /// </summary>
    [DefaultValue(true)]
    public bool ViaMailClient { get; set; }

    public SendMailTechMessage(object sender, MailMessage mail) : base(sender)
    {
        // The single-mail constructor rejects null and wraps the mail in a one-element list. The
        // sequence constructor stores its argument as given, without checks.
        ArgumentNullException.ThrowIfNull(mail, nameof(mail));
        Mails = new List<MailMessage> { mail };
    }

    public SendMailTechMessage(object sender, IEnumerable<MailMessage> mails) : base(sender)
    {
        Mails = mails;
    }
}
