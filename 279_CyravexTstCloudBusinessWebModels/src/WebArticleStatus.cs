/*
 * Data contract for an article's substitution status, with static ConverTo overloads that convert
 * to and from the selection tool's ProductStatus. The inbound direction keeps only the original
 * number, the substitute number and the substitute type. The outbound direction also looks up the
 * substitute's localized text through the product service. ComparableMlfbs and UseSubstitute are
 * only serialized; neither conversion reads or writes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Globalization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebArticleStatus
  {
    [DataMember(Name = "comparableMlfbs")]
    public IEnumerable<WebArticleStatus> ComparableMlfbs { get; set; }

    [DataMember(Name = "originalMlfb")]
    public String OriginalMlfb { get; set; }

    [DataMember(Name = "substituteMlfb")]
    public String SubstituteMlfb { get; set; }

    [DataMember(Name = "substituteText")]
    public String SubstituteText { get; set; }

    [DataMember(Name = "substituteType")]
    public String SubstituteType { get; set; }

    [DataMember(Name = "useSubstitute")]
    public Boolean UseSubstitute { get; set; }

    /// <summary>
    /// Converts a WebArticleStatus to a ProductStatus
    /// </summary>
    public static ProductStatus ConverTo(WebArticleStatus articleStatus)
    {
      if (null == articleStatus)
      {
        throw new ArgumentNullException("articleStatus");
      }

      // SubstituteText, UseSubstitute and ComparableMlfbs are not passed on.
      return new ProductStatus(articleStatus.OriginalMlfb, articleStatus.SubstituteMlfb, articleStatus.SubstituteType);
    }

    /// <summary>
    /// Converts the given ProductStatus to an WebArticleStatus
    /// </summary>
    public static WebArticleStatus ConverTo(ProductStatus productStatus, CultureInfo currentCulture, IProductService productService)
    {
      if (null == productStatus)
      {
        throw new ArgumentNullException("productStatus");
      }

      if (null == currentCulture)
      {
        throw new ArgumentNullException("currentCulture");
      }

      WebArticleStatus webArticleStatus = new WebArticleStatus();

      webArticleStatus.OriginalMlfb = productStatus.OriginalMlfb;

      // The text lookup runs only when a substitute number exists. Without one, SubstituteMlfb and
      // SubstituteText stay null, and productService is never dereferenced.
      if (!String.IsNullOrEmpty(productStatus.SubstituteMlfb))
      {
        var substituteMlfb = productStatus.SubstituteMlfb;
        webArticleStatus.SubstituteMlfb = substituteMlfb;
        webArticleStatus.SubstituteText = productService.GetArticleText(substituteMlfb, currentCulture, null);
      }

      // Flag is copied even when there is no substitute.
      webArticleStatus.SubstituteType = productStatus.Flag;

      return webArticleStatus;
    }
  }
}
