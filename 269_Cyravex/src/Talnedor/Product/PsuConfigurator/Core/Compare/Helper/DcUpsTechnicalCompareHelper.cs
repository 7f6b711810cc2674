/*
 * Flattens DC UPS configuration items into their articles for technical comparison. Items are
 * taken in Specification order, and each item's main module article comes before its battery
 * article.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Helper
{
  public static class DcUpsTechnicalCompareHelper
  {
    #region Methods

    public static IEnumerable<Article> ExtractArticlesFromConfigurationItems(IEnumerable<DcUpsConfigurationItem> configurationItems, Boolean isMetaInfoForPdfExport = false)
    {
      var articles = configurationItems
        .OrderBy(c => c.Specification)
        .SelectMany(GetArticlesOfConfigurationItem);

      if (!isMetaInfoForPdfExport)
        return articles.ToList();

      // For PDF meta info, DistinctBy keeps only the first article per MLFB, so a main module
      // shared by two items appears once.
      return articles.DistinctBy(a => a.Mlfb).ToList();
    }

    internal static IEnumerable<Article> GetArticlesOfConfigurationItem(DcUpsConfigurationItem configurationItem)
    {
      if (configurationItem.MainModule.Article != null)
        yield return configurationItem.MainModule.Article;

      // Batteries may be null, but the main module is read without a null check.
      if (configurationItem.Batteries?.Article != null)
        yield return configurationItem.Batteries.Article;
    }
    #endregion
  }
}
