/*
 * Builds compare rows of article property values. For each property key it creates a row labelled
 * with the key's text in the current culture. For each requested MLFB, in order, it adds the
 * matching article's property as a string, or a null value when no article matches. Articles are
 * first narrowed to the requested MLFBs, and repeated MLFBs in the request pick successive
 * articles with that MLFB.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.ValueObject;
using Cyravex.Base.Locale;

using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Provider
{
  public class ConfiguredArticlePropertiesProvider : ICompareDataProvider
  {
    #region Fields

    private readonly IEnumerable<IPropertyKeyTreeItem> _propertyKeyTreeItems;
    /// <summary>
    /// This field is not readonly because each GetCompareData call wraps it in another lazy filter.
    /// The query runs again every time it is enumerated below.
    /// </summary>
    private IEnumerable<Article> _articles;
    private readonly IProductService _productService;
    private readonly ILocaleAppComponent _localeAppComponent;

    #endregion

    #region Constructors

    public ConfiguredArticlePropertiesProvider(IEnumerable<IPropertyKeyTreeItem> propertyKeyTreeItems, IEnumerable<Article> articles, IProductService productService, ILocaleAppComponent localeAppComponent)
    {
      _propertyKeyTreeItems = propertyKeyTreeItems;
      _articles = articles;
      _productService = productService;
      _localeAppComponent = localeAppComponent;
    }

    #endregion

    #region ICompareDataProvider Implementation

    public CompareData GetCompareData(IList<String> mlfbs)
    {
      return CollectDataForCompareTable(_propertyKeyTreeItems, mlfbs);
    }

    #endregion

    #region Methods

    private CompareData CollectDataForCompareTable(IEnumerable<IPropertyKeyTreeItem> propertyKeyTreeItems, IList<String> mlfbs)
    {
      FilterArticlesByGivenMlfbs(mlfbs);

      var compareData = new CompareData();

      var articlePropertyTreeItems = CollectArticlePropertyValuesForTree(propertyKeyTreeItems, mlfbs);
      compareData.CompareTreeRows.AddRange(articlePropertyTreeItems);

      return compareData;
    }

    private void FilterArticlesByGivenMlfbs(IEnumerable<String> mlfbs)
    {
      // This is a deferred Where, so nothing is evaluated here. A second call filters the already
      // filtered sequence again.
      _articles = _articles.Where(a => mlfbs.Contains(a.Mlfb));
    }

    private IEnumerable<ICompareTreeRow> CollectArticlePropertyValuesForTree(IEnumerable<IPropertyKeyTreeItem> propertyKeyTreeItems, IList<String> mlfbs)
    {
      var treeRows = new List<ICompareTreeRow>();

      foreach (var propertyKeyTreeItem in propertyKeyTreeItems)
      {
        var compareTreeRow = new CompareTreeRow(propertyKeyTreeItem.Key, _productService.GetIdText(propertyKeyTreeItem.Key,_localeAppComponent.CurrentCulture, false));

        //Die Liste von Artikeln kann mehrere Artikel mit gleicher MLFB, aber anderem Property-Level, enthalten. Hier wird für die erste Iteration .First(),
        //dann bei Bedarf .Skip(1).First() und bei 3. Iteration .Skip(2).First() aufgerufen. Siehe Issue SCM-27113

        var mlfbOccurrenceCounts = new Dictionary<String, Int32>(); 
        // Example: for MLFBs [A, B, A], the counts give Skip(0) for A, Skip(0) for B and Skip(1)
        // for the second A. If only one article A exists, the second A gets a null value.
        foreach (var mlfb in mlfbs)
        {
          if (!mlfbOccurrenceCounts.ContainsKey(mlfb))
            mlfbOccurrenceCounts.Add(mlfb, 0);
          else
           mlfbOccurrenceCounts[mlfb]++;

          var article = _articles.Where(a => a.Mlfb == mlfb).Skip(mlfbOccurrenceCounts[mlfb]).FirstOrDefault();

          if (article == null)
            compareTreeRow.RowValues.Add((mlfb, ValueWithUnit.CreateNull(Unit.String)));
          else
          {
            // The property object is turned into text with ToString, so every value is stored with
            // Unit.String.
            String value = article.GetProperty(propertyKeyTreeItem.Key).ToString();
            compareTreeRow.RowValues.Add((mlfb, ValueWithUnit.Create(value, Unit.String, null)));
          }
        }

        // One row is added per property key, in the order of the given tree items.
        treeRows.Add(compareTreeRow);
      }

      return treeRows;
    }

    #endregion
  }
}
