/*
 * Data contract carrying only a device type's string id, serialized as "id".
 */
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Editions
{
  [DataContract]
  public class DeviceType
  {
    [DataMember(Name = "id")]
    public string Id { get; set; }
  }
}
