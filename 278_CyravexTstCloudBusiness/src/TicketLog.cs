/*
 * A log entry attached to a ticket, with its level, message, source, thread, URL, browser and
 * creating account. The nullable integer keys and BrowserEnvironment have no DataMember, so they
 * are stored but not serialized.
 */
using System;
using System.Runtime.Serialization;

using Cyravex.TstCloud.Business.CRM;

namespace Cyravex.TstCloud.Business
{
  [DataContract]
  public class TicketLog
  {
    [DataMember(Name = "browser")]
    public string Browser { get; set; }

    [DataMember(Name = "creationDate")]
    public DateTime CreationDate { get; set; }

    [DataMember(Name = "account")]
    public Account CreationAccount { get; set; }

    /// <summary>
    /// Nullable, so an entry can exist without an owning account.
    /// </summary>
    public int? AccountIdentifier { get; set; }

    [DataMember(Name = "id")]
    public long Id { get; set; }

    [DataMember(Name = "level")]
    public string Level  { get; set; }

    [DataMember(Name = "message")]
    public string Message { get; set; }

    [DataMember(Name = "source")]
    public string Source { get; set; }

    /// <summary>
    /// Serialized as "threadId" even though the property is named Thread.
    /// </summary>
    [DataMember(Name = "threadId")]
    public string Thread { get; set; }

    public BrowserEnvironment BrowserEnvironment { get; set; }
    public int? BrowserEnvironment_Id { get; set; }

    [DataMember(Name = "ticket")]
    public Ticket Ticket { get; set; }
    public int? Ticket_Id { get; set; }

    [DataMember(Name = "url")]
    public string Url { get; set; }
  }
}
