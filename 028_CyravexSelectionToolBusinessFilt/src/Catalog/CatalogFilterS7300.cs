/*
 * Filters catalog items for a device. An item is removed only by the rack temperature check, the
 * TIM-command slot rule, or a folder having no valid child. The failsafe check just disables
 * failsafe electronic modules. Folders are tested through HasCatalogFolderValidChildren with each
 * check as predicate. The Siplus filter is initialized for the device at the start of each call
 * and applied to the result at the end.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterS7300 : ICatalogFilter
{
    /// <summary>
    /// The only reason text CheckArticleFailsafe sets.
    /// </summary>
    private const string CatalogDisabledTextIdS7300Failsafe = "CatalogDisabled.S7_300.FailsafeModules";
    /// <summary>
    /// The TIM command is offered only in this rack slot.
    /// </summary>
    private const int CpuSlotPosition = 1;
    private readonly SiplusCatalogFilter _siplusCatalogFilter;

    public CatalogFilterS7300()
    {
        _siplusCatalogFilter = new SiplusCatalogFilter();
    }

    /// <summary>
    /// Returns true on every path. A truthy Failsafe property changes nothing, and a missing one
    /// counts as "False". With a falsy value, electronic-module articles whose IsFailsafe is true
    /// are disabled.
    /// </summary>
    private bool CheckArticleFailsafe(Device device, CatalogItem catalogItem, IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(device, nameof(device));
        ArgumentNullException.ThrowIfNull(productService, nameof(productService));
        ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));
        var value = device.GetProperty("Failsafe")?.ToString();
        if (string.IsNullOrEmpty(value)) value = bool.FalseString;
        if (value.IsTruthy()) return true;
        if (!productService.GetArticleGroupNames(catalogItem.Mlfb).ToList().Contains("ElectronicModule")) return true;
        if (value.IsFalsy() && !productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool())
            return true;
        catalogItem.IsEnabled = false;
        catalogItem.IsEnabledTextIds = [CatalogDisabledTextIdS7300Failsafe];
        return true;
    }

    /// <summary>
    /// Only Rack-group articles can fail, and only when both limits are present as strings.
    /// Vertical installation (exact, case-sensitive match) needs max ≤ 60 and min ≥ 0; any other
    /// position needs max ≤ 60 and min ≥ -25. Example: max "55" and min "-10" pass horizontally but
    /// fail vertically.
    /// </summary>
    private bool CheckRackTemperature(Device device, CatalogItem catalogItem, IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(device, nameof(device));
        ArgumentNullException.ThrowIfNull(productService, nameof(productService));
        ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));
        if (string.IsNullOrEmpty(catalogItem.Mlfb)) return true;

        if (productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Rack"))
        {
            var temperatureMax = device.GetProperty("TemperatureMax") as string;
            var temperatureMin = device.GetProperty("TemperatureMin") as string;
            var montagingArt = device["InstallationPosition"] as string;
            if (!string.IsNullOrEmpty(temperatureMax) && !string.IsNullOrEmpty(temperatureMin))
            {
                // Invariant culture parses "-10.5" the same under every locale; a non-numeric
                // value makes double.Parse throw.
                var tempMax = double.Parse(temperatureMax, CultureInfo.InvariantCulture);
                var tempMnin = double.Parse(temperatureMin, CultureInfo.InvariantCulture);

                if (montagingArt != null && montagingArt == "vertical")
                {
                    if (tempMax <= 60 && tempMnin >= 0)
                        return true;

                    return false;
                }

                if (tempMax <= 60 && tempMnin >= -25)
                    return true;

                return false;
            }
        }

        return true;
    }

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
        CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        _siplusCatalogFilter.InitializeFor(device);
        var items = new List<CatalogItem>();
        // catalogList is enumerated once, and order is kept.
        foreach (var catalogItem in catalogList)
        {
            // Never skips, since CheckArticleFailsafe always returns true; it only disables.
            if (catalogItem.IsArticle && !CheckArticleFailsafe(device, catalogItem, productService)) continue;
            if (catalogItem.IsFolder)
                if (!catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService,
                        item => CheckArticleFailsafe(device, item, productService)))
                    continue;

            // The temperature check is what actually removes rack articles.
            if (catalogItem.IsArticle && !CheckRackTemperature(device, catalogItem, productService)) continue;
            if (catalogItem.IsFolder)
                if (!catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService,
                        item => CheckRackTemperature(device, item, productService)))
                    continue;

            // With no slot, the null comparison is true, so the TIM command is dropped.
            if (catalogItem.ItemOrAncestorsHaveId("GoToTimCommand") && slot?.SlotPositionInRack != CpuSlotPosition)
                continue;
            items.Add(catalogItem);
        }

        // Applied after the loop, once InitializeFor has prepared it for this device above.
        items = _siplusCatalogFilter.ApplySiplusFilter(device, items, productService);

        return items;
    }
}
