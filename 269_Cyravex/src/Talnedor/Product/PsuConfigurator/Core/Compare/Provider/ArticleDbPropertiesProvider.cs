/*
 * Turns a tree of article property keys into compare rows for a given set of Mlfbs. For each tree
 * item, it creates a row labelled with the key's localized id text. It then adds one value per
 * Mlfb, in the order given, recursing into the item's children to fill ChildrenRows. Every Mlfb
 * gets an entry in every row: a null result or any exception becomes a null string value. Each row
 * therefore stays aligned with the Mlfb columns. A value is converted to the item's PreferredUnit
 * when one is set. The key tree is fixed at construction, while the Mlfbs arrive with each
 * GetCompareData call.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Shared.Units;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Helper;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.ValueObject;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Provider;

/// <summary>
/// Provides additional <see cref="Product.DcUpsConfigurator.Core.DcUps"/> technical properties like <see cref="DcUpsTechnicalCompareHelper.DcUpsPropertyKeyCatalog.DcUpsExtraPropertyKeys"/>.
/// </summary>
public class ArticleDbPropertiesProvider : ICompareDataProvider
{
    private readonly IList<ArticlePropertyKeyTreeItem> _propertyKeyTreeItems;
    private readonly IProductService _productService;
    private readonly ILocaleAppComponent _localeAppComponent;

    #region constructors

    /// <inheritdoc />
    public ArticleDbPropertiesProvider(IList<ArticlePropertyKeyTreeItem> propertyKeyTreeItems,
        IProductService productService, ILocaleAppComponent localeAppComponent)
    {
        _propertyKeyTreeItems = propertyKeyTreeItems;
        _productService = productService;
        _localeAppComponent = localeAppComponent;
    }

    #endregion

    #region ICompareDataProvider

    /// <inheritdoc/>
    public CompareData GetCompareData(IList<string> mlfbs)
    {
        return CollectDataForCompareTable(_propertyKeyTreeItems, mlfbs);
    }

    #endregion

    #region private methods

    /// <summary>
    /// Wraps the top-level rows in a fresh CompareData; nested levels hang off each row's
    /// ChildrenRows rather than being added here.
    /// </summary>
    private CompareData CollectDataForCompareTable(IEnumerable<ArticlePropertyKeyTreeItem> propertyKeyTreeItems,
        IEnumerable<string> mlfbs)
    {
        var data = new CompareData();

        data.CompareTreeRows.AddRange(CollectArticleValuesForTree(propertyKeyTreeItems, mlfbs));
        return data;
    }

    /// <summary>
    /// The Mlfbs are enumerated again for every tree item at every depth. For example, 8 top-level
    /// items, 5 children under one of them and 2 Mlfbs give 26 property lookups.
    /// </summary>
    private IList<ICompareTreeRow> CollectArticleValuesForTree(
        IEnumerable<ArticlePropertyKeyTreeItem> propertyKeyTreeItems, IEnumerable<string> mlfbs)
    {
        var compareRows = new List<ICompareTreeRow>();

        foreach (var propertyKeyTreeItem in propertyKeyTreeItems)
        {
            // The row label comes from the product service's id text in the current culture, while
            // the key itself stays as the row identifier.
            var row = new CompareTreeRow(propertyKeyTreeItem.Key, _productService.GetIdText(propertyKeyTreeItem.Key, _localeAppComponent.CurrentCulture));

            foreach (var mlfb in mlfbs)
                try
                {
                    // Only a null reference is treated as missing here, unlike
                    // HierarchicalProperty, which also checks IsNull.
                    var valueWithUnit = _productService.GetArticlePropertyValue(mlfb, propertyKeyTreeItem.Key);

                    if (valueWithUnit == null)
                    {
                        row.RowValues.Add((mlfb, ValueWithUnit.CreateNull(Unit.String)));
                        continue;
                    }

                    // Convert if preferred unit was given
                    if (propertyKeyTreeItem.PreferredUnit != null)
                    {
                        // AsUnit is called without a convertibility check, so an incompatible unit
                        // throws, and the catch below records a null string value instead.
                        row.RowValues.Add((mlfb, valueWithUnit.AsUnit(propertyKeyTreeItem.PreferredUnit)));
                    }
                    else
                    {
                        row.RowValues.Add((mlfb, valueWithUnit));
                    }
                }
                catch
                {
                    // The catch keeps the per-Mlfb alignment even when a lookup or conversion
                    // fails.
                    row.RowValues.Add((mlfb, ValueWithUnit.CreateNull(Unit.String)));
                }

            //Declare query row children
            row.ChildrenRows = CollectArticleValuesForTree(propertyKeyTreeItem.Children, mlfbs);

            // Children were filled by the recursive call above, so an item with an empty child
            // list gets an empty ChildrenRows.
            compareRows.Add(row);
        }

        return compareRows;
    }

    #endregion
}
