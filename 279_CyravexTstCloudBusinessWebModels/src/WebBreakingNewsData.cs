/*
 * Breaking news payload; the item list defaults to empty, so it serializes as an empty array,
 * while AvailableLanguages starts null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebBreakingNewsData
  {
    [DataMember(Name = "breakingNewsItems")]
    public IEnumerable<WebBreakingNewsItem> BreakingNewsItems { get; set; } = new List<WebBreakingNewsItem>();

    [DataMember(Name = "availableLanguages")]
    public List<string> AvailableLanguages { get; set; }
  }
}
