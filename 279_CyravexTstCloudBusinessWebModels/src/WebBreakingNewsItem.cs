/*
 * One breaking news entry holding localized texts in a dictionary keyed by string, with start and
 * end dates that serialize as null when unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebBreakingNewsItem
  {
    [DataMember(Name = "breakingNewsItemLocalizedTexts")]
    public Dictionary<String, WebBreakingNewsItemLocalizedTexts> BreakingNewsItemLocalizedTexts { get; set; }

    [DataMember(Name = "endDate")]
    public DateTime? EndDate { get; set; }

    [DataMember(Name = "startDate")]
    public DateTime? StartDate { get; set; }
  }
}
