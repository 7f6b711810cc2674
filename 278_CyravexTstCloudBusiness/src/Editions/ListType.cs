/*
 * A list type identified by a string id; its Editions collection is not serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Editions
{
  [DataContract]
  public class ListType
  {
    [DataMember(Name = "id")]
    public string Id { get; set; }

    public virtual ICollection<Edition> Editions { get; set; }
  }
}
