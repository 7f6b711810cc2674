/*
 * Builds compare data for DC UPS configurations. GetCompareData stores the requested MLFBs and
 * removes every configuration item whose main module or battery MLFB is not among them. It then
 * builds a single tree row that maps each remaining MLFB to the names of the configurations using
 * it, with main module MLFBs first and battery MLFBs after. Removal works on the list passed to
 * the constructor, so each later call can only narrow that set further.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules;
using Cyravex.Base.Locale;
using Cyravex.Collections.Generic;

using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Helper;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;

using Cyravex.Text;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Provider
{
  public class ConfigurationCompareDataProvider : ICompareDataProvider
  {
    #region Fields

    private readonly IList<DcUpsConfigurationItem> _dcUpsConfigurationItems;
    private readonly IProductService _productService;
    private readonly ITextProvider<String> _textProvider;
    private readonly ILocaleAppComponent _localeAppComponent;
    /// <summary>
    /// Each GetCompareData call sets this before anything else runs, and the filter reads it.
    /// </summary>
    private IList<String> _mlfbs;

    private const String DcUsvConfigurationTextKey = "DcUsvConfigurationTextKey";

    #endregion

    #region Constructors

    public ConfigurationCompareDataProvider(IList<DcUpsConfigurationItem> dcUpsConfigurationItems, IProductService productService, ITextProvider<String> textProvider, ILocaleAppComponent localeAppComponent)
    {
      _dcUpsConfigurationItems = dcUpsConfigurationItems;
      _productService = productService;
      _textProvider = textProvider;
      _localeAppComponent = localeAppComponent;
    }

    #endregion

    #region ICompareDataProvider Implementation

    public CompareData GetCompareData(IList<String> mlfbs)
    {
      _mlfbs = mlfbs;

      return CollectDataForCompareTable();
    }

    #endregion

    #region Methods

    private CompareData CollectDataForCompareTable()
    {
      // Filtering must run before grouping, because the row is built from whatever items are left
      // in the list.
      FilterDcUpsConfigurationItemsByMlfbs();

      var compareData = new CompareData();

      var treeRows = PrepareConfigurationItemsForPdfExport();
      compareData.CompareTreeRows.AddRange(treeRows);

      return compareData;
    }

    private void FilterDcUpsConfigurationItemsByMlfbs()
    {
      // Items to drop are collected here and removed after the loop, so the list is not changed
      // while the foreach enumerates it.
      var itemsToRemove = new List<DcUpsConfigurationItem>();
      foreach (var dcUpsConfigurationItem in _dcUpsConfigurationItems)
      {
        // Mind. MainModule muss gesetzt sein, daher einfach direkt darauf zugreifen.
        var dcUpsMlfbs = new List<String> { dcUpsConfigurationItem.MainModule.Article.Mlfb };
        if (dcUpsConfigurationItem.Batteries != null)
          dcUpsMlfbs.Add(dcUpsConfigurationItem.Batteries.Article.Mlfb);

        // Example: an item with main module "A" and battery "B" is kept for requested MLFBs {A, B,
        // C} but removed for {A, C}. An item without batteries only needs its main MLFB requested.
        var onlyDcUpsItemsWithMlfbAsArticle = CheckIfAllMlfbsExistInCompareDataMlfbs(dcUpsMlfbs);

        if (!onlyDcUpsItemsWithMlfbAsArticle)
          itemsToRemove.Add(dcUpsConfigurationItem);
      }

      RemoveFilteredConfigurationItems(itemsToRemove);
    }

    private void RemoveFilteredConfigurationItems(IList<DcUpsConfigurationItem> configurationItemsToRemove)
    {
      foreach (var configurationItem in configurationItemsToRemove)
      {
        _dcUpsConfigurationItems.Remove(configurationItem);
      }
    }

    private Boolean CheckIfAllMlfbsExistInCompareDataMlfbs(IList<String> dcUpsMlfbs)
    {
      return dcUpsMlfbs.All(dcUpsMlfb => _mlfbs.Contains(dcUpsMlfb));
    }

    private IList<ICompareTreeRow> PrepareConfigurationItemsForPdfExport()
    {
      var compareTreeRows = new List<ICompareTreeRow>();

      var mainModuleGroups = _dcUpsConfigurationItems.GroupBy(c => c.MainModule.Article.Mlfb);
      // Items without batteries, or whose battery has no article, group under a null key and are
      // skipped. They contribute only their main module value.
      var batteryModuleGroups = _dcUpsConfigurationItems.GroupBy(c => c.Batteries?.Article?.Mlfb)
                                                        .Where(grouping => grouping.Key != null);

      // A single row, keyed and labelled by the fixed text key, holds all values. Its label is
      // looked up for the current culture.
      var compareTreeRow = new CompareTreeRow(DcUsvConfigurationTextKey, _productService.GetIdText(DcUsvConfigurationTextKey, _localeAppComponent.CurrentCulture, false));

      AddRowValuesByModuleGroup(compareTreeRow, mainModuleGroups);
      AddRowValuesByModuleGroup(compareTreeRow, batteryModuleGroups);

      compareTreeRows.Add(compareTreeRow);

      return compareTreeRows;
    }

    private void AddRowValuesByModuleGroup(ICompareTreeRow compareTreeRow, IEnumerable<IGrouping<String,DcUpsConfigurationItem>> moduleGroups)
    {
      foreach (var moduleGroup in moduleGroups)
      {
        var (firstItem, concatenatedItemNames) = ExtractUniqueItemToExport(moduleGroup);
        var valueWithUnit = ValueWithUnit.Create(concatenatedItemNames, Unit.String, null);
        
        // Row values are keyed by MLFB, matching the form of the list passed to GetCompareData.
        compareTreeRow.RowValues.Add((moduleGroup.Key, valueWithUnit));
      }
    }

    private (DcUpsConfigurationItem item, String configurationName) ExtractUniqueItemToExport(IGrouping<String, DcUpsConfigurationItem> moduleGroup)
    {
      var firstItemOfGroup = moduleGroup.First();
      // Names are resolved through NameId and joined in list order. Two configurations whose names
      // resolve to "X" and "Y" and share main module MLFB "M" give the value "X, Y" under "M".
      var itemNames = String.Join(", ", moduleGroup.Select(c => _textProvider.GetText(c.NameId)));

      return (firstItemOfGroup, itemNames);
    }


    #endregion
  }
}
