using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business
{
  /// <summary>
  /// Ticket type with a name and a flag serialized as "public".
  /// </summary>
  [DataContract]
  public class TicketType
  {
    [DataMember(Name = "name")]
    public string Name { get; set; }

    [DataMember(Name = "public")]
    public bool Public { get; set; }
  }
}
