using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business
{
  /// <summary>
  /// A user account of the cloud service, referenced by tickets, tracking records and user files.
  /// </summary>
  [DataContract]
  public class Account
  {
    [DataMember(Name = "id")]
    public int Id { get; set; }
  }
}
