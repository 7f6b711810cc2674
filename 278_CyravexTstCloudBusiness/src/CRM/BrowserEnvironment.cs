using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.CRM
{
  /// <summary>
  /// The browser a ticket log or tracking record came from.
  /// </summary>
  [DataContract]
  public class BrowserEnvironment
  {
    [DataMember(Name = "id")]
    public int Id { get; set; }
  }
}
