/*
 * Headline and description text stored as one value in WebBreakingNewsItem's localized text
 * dictionary.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebBreakingNewsItemLocalizedTexts
  {
    #region Properties

    [DataMember(Name = "headline")]
    public String Headline { get; set; }

    [DataMember(Name = "description")]
    public String Description { get; set; }

    #endregion Properties
  }
}
