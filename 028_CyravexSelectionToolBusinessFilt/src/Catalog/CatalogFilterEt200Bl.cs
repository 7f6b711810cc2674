/*
 * Narrows the catalog offered for one rack slot by its position: position 0 shows the ET200_BL_IM
 * folder and articles in the product service's "Interfacemodule" group, and every other position
 * shows all items outside that group. GetFilterItems walks the catalog list once and hands each
 * item to both slot filters, of which only the one matching the slot position can add it. If the
 * slot is not position 0 and the slot before it holds no articles, nothing is offered. Articles
 * are also checked against the device's temperature range and are marked disabled, not removed,
 * when their limits cannot cover it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal sealed class CatalogFilterEt200Bl : ICatalogFilter
{
    private const string Et200BlIm = "ET200_BL_IM";
    /// <summary>
    /// Rack position treated as the interface module slot; every position test in this class
    /// compares against it.
    /// </summary>
    private const int InterfaceModuleSlotPositionInRack = 0;
    private readonly IProductService _productService;

    /// <summary>
    /// Folder Ids accepted on the interface module slot, kept as a sequence so the folder check can
    /// call Contains on it.
    /// </summary>
    private static IEnumerable<string> InterfaceModuleFolders
    {
        get { yield return Et200BlIm; }
    }

    public CatalogFilterEt200Bl(IProductService productService)
    {
        _productService = productService;
    }

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        var filteredCatalogItems = new List<CatalogItem>();
        foreach (var catalogItem in catalogList)
        {
            // The predecessor check does not depend on the item, so when it holds, the method
            // returns an empty result on the first item; an empty catalog list never reaches it
            // and gives an empty list.
            if (PredecessorSlotIsEmpty(slot, solutionGraph))
            {
                return [];
            }
            // The two filters test opposite slot positions, so for a given slot only one of them
            // can add the item.
            FilterForInterfaceModuleSlot(slot, catalogItem, filteredCatalogItems);
            FilterForOtherModuleSlotThanInterfaceModuleSlot(slot, catalogItem, filteredCatalogItems);
            // Articles are checked for temperature whether or not the slot filters kept them.
            if (catalogItem.IsArticle)
            {
                DisableByInstallationConditions(catalogItem, device);
            }
        }
        return filteredCatalogItems;
    }

    private void DisableByInstallationConditions(CatalogItem catalogItem, Device device)
    {
        // Convert.ToInt32 turns a null property into 0 and throws on text that is not a whole
        // number; the invariant culture keeps parsing independent of locale.
        var temperatureMax = Convert.ToInt32(device.GetProperty("TemperatureMax"), CultureInfo.InvariantCulture);
        var temperatureMin = Convert.ToInt32(device.GetProperty("TemperatureMin"), CultureInfo.InvariantCulture);
        string temperatureMinProperty;
        string temperatureMaxProperty;
        // Any position other than exactly "horizontal", including a missing one, selects the
        // vertical installation limits.
        if (!InstallationPositionIsHorizontal(device))
        {
            temperatureMinProperty = "TemperatureMinVerticalInstallation";
            temperatureMaxProperty = "TemperatureMaxVerticalInstallation";
        }
        else
        {
            temperatureMinProperty = "TemperatureMinHorizontalInstallation";
            temperatureMaxProperty = "TemperatureMaxHorizontalInstallation";
        }
        var minTemperature = _productService.GetArticlePropertyValue(catalogItem.Mlfb, temperatureMinProperty).AsInt();
        var maxTemperature = _productService.GetArticlePropertyValue(catalogItem.Mlfb, temperatureMaxProperty).AsInt();
        // The article must cover the whole device range: a device at -10..60 against article
        // limits 0..55 fails on both ends, while a device at 5..50 passes.
        if (temperatureMin < minTemperature || temperatureMax > maxTemperature)
        {
            DisableCatalogItem(catalogItem, "CatalogDisabled.TemperatureEnvironment");
        }
    }

    private static bool InstallationPositionIsHorizontal(Device device)
    {
        // The == comparison is case-sensitive, and a property that is not a string gives false.
        return (device.GetProperty("InstallationPosition") as string) == "horizontal";
    }

    private static bool PredecessorSlotIsEmpty(Slot selectedSlot, ISolutionGraph solutionGraph)
    {
        // Position 0 has no predecessor to check.
        if (selectedSlot.SlotPositionInRack == InterfaceModuleSlotPositionInRack)
        {
            return false;
        }
        // Collects all articles on the slot directly before the selected one.
        var articlesOnPredecessorSlot = solutionGraph.GetPredecessorSlot(selectedSlot).GetArticlesAll(solutionGraph);
        return !articlesOnPredecessorSlot.Any();
    }

    private void FilterForOtherModuleSlotThanInterfaceModuleSlot(Slot slot, CatalogItem catalogItem, List<CatalogItem> filteredCatalogItems)
    {
        if (NoInterfaceModuleSlotSelected(slot) && !IsInterfaceModule(catalogItem.Mlfb))
        {
            filteredCatalogItems.Add(catalogItem);
        }
    }

    private static bool NoInterfaceModuleSlotSelected(Slot slot)
    {
        return slot.SlotPositionInRack != InterfaceModuleSlotPositionInRack;
    }

    private void FilterForInterfaceModuleSlot(Slot slot, CatalogItem catalogItem, List<CatalogItem> filteredCatalogItems)
    {
        // Both checks may add the item; the first accepts only folders and the second only
        // articles.
        if (InterfaceModuleSlotIsSelected(slot))
        {
            if (FolderIsAllowedForInterfaceModuleSlot(catalogItem))
            {
                filteredCatalogItems.Add(catalogItem);
            }

            if (ArticleIsAllowedOnInterfaceModuleSlot(catalogItem))
            {
                filteredCatalogItems.Add(catalogItem);
            }
        }
    }

    private bool ArticleIsAllowedOnInterfaceModuleSlot(CatalogItem catalogItem)
    {
        return catalogItem.IsArticle && IsInterfaceModule(catalogItem.Mlfb);
    }

    private static bool FolderIsAllowedForInterfaceModuleSlot(CatalogItem catalogItem)
    {
        return catalogItem.IsFolder && InterfaceModuleFolders.Contains(catalogItem.Id);
    }

    private static bool InterfaceModuleSlotIsSelected(Slot slot)
    {
        return slot.SlotPositionInRack == InterfaceModuleSlotPositionInRack;
    }

    /// <summary>
    /// Membership comes from the product service's "Interfacemodule" article group for the given
    /// order number.
    /// </summary>
    private bool IsInterfaceModule(string mlfb)
    {
        return _productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule");
    }

    /// <summary>
    /// Replaces any earlier disable reasons with this single text id.
    /// </summary>
    private static void DisableCatalogItem(CatalogItem catalogItem, string toolTipText)
    {
        catalogItem.IsEnabled = false;
        catalogItem.IsEnabledTextIds = [toolTipText];
    }
}
