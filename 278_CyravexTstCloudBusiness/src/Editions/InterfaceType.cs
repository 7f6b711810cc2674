/*
 * Names an interface type by Id and Version and lists the editions that use it. Only Id and
 * Version are serialized; their names start with capitals.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Editions
{
  [DataContract]
  public class InterfaceType
  {
    [DataMember(Name = "Id")]
    public string Id { get; set; }
    [DataMember(Name = "Version")]
    public string Version { get; set; }
    public ICollection<Edition> Editions { get; set; }
  }
}
