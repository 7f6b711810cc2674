/*
 * Groups editions under a string id; only Id is a data member, so Editions is left out of
 * data-contract serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Editions
{
  [DataContract]
  public class ArticleNumberSource
  {
    [DataMember(Name = "id")]
    public string Id { get; set; }

    public ICollection<Edition> Editions { get; set; }

  }
}
