using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business
{
  /// <summary>
  /// Data contract naming a ticket status, serialized as "name".
  /// </summary>
  [DataContract]
  public class TicketStatus
  {
    [DataMember(Name = "name")]
    public string Name { get; set; }
  }
}
