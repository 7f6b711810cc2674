using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Base
{
  /// <summary>
  /// Base of the tracking records: their key.
  /// </summary>
  [DataContract]
  public abstract class TrackingBase
  {
    [DataMember(Name = "id")]
    public long Id { get; set; }
  }
}
