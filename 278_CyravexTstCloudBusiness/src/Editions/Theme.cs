/*
 * A theme identified by a string id; its Editions collection is not serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Editions
{
  [DataContract]
  public class Theme
  {
    [DataMember(Name = "id")]
    public string Id { get; set; }
    public ICollection<Edition> Editions { get; set; }
  }
}
