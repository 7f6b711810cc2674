using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business
{
  /// <summary>
  /// A support ticket; its log entries point at it.
  /// </summary>
  [DataContract]
  public class Ticket
  {
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "status")]
    public TicketStatus Status { get; set; }

    [DataMember(Name = "type")]
    public TicketType Type { get; set; }
  }
}
