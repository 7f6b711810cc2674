/*
 * Filters catalog items for a device, and for a slot when one is given, in one pass. Accessory
 * items are always kept. With a slot, communication board items, and signal board items on SB
 * slots, are added before any other check. Other items are then limited by rack position: position
 * 0 takes power module content, position 1 CPU content, and later positions reject CPU and power
 * module folders. Articles pass a failsafe check that may disable them with a status text but
 * never removes them, and folders need valid children per CatalogFilterHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterS71200G2 : ICatalogFilter
{
    #region Constants

    /// <summary>
    /// Status text ids for disabled articles; which one is used depends on whether the device's
    /// Failsafe value is falsy.
    /// </summary>
    private const string FailsafeUnavailable = "MDC.Info.Status.Failsafe";
    private const string StandardUnavailable = "MDC.Info.Status.Standard";
    private const string Accessories = "Accessories_Folder";
    private const string Cpu = "S7_1200_CPU";
    private const string PowerModule = "S7_1200_PS";
    private const string SignalBoardModule = "Signal_Boards";
    private const string CommunicationBoardModule = "Communication_Boards";
    private const string SignalBoardSlotName = "SB";
    private const int PowerModuleSlotPositionInRack = 0;
    private const int CpuModuleSlotPositionInRack = 1;

    #endregion

    #region Public Methods

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        var filteredCatalogItems = new List<CatalogItem>();
        catalogList = catalogList.ToList();
        foreach (var catalogItem in catalogList)
        {
            if (IsAccessory(catalogItem))
            {
                filteredCatalogItems.Add(catalogItem);
                continue;
            }

            if (slot != null)
            {
                // A true result means the handler settled the item. On a slot whose name contains
                // SB, HandleSignalBoard settles every item, so nothing below runs there.
                if (HandleCommunicationBoard(catalogItem, filteredCatalogItems)) { continue; }
                if (HandleSignalBoard(slot, catalogItem, filteredCatalogItems)) { continue; }
                // The result does not depend on the item, so false ends the loop and only
                // accessory and communication board items seen so far are returned.
                if (!ShouldShowCatalog(slot, solutionGraph)) { break; }

                // Both guarded cases share the continue. Position 0 skips items that are neither
                // power module folders nor pass FilterCatalogModuleForPowerModule, and position 1
                // skips items outside the CPU folder.
                switch (slot.SlotPositionInRack)
                {
                    case PowerModuleSlotPositionInRack when !IsPowerModuleFolder(catalogItem) && !FilterCatalogModuleForPowerModule(catalogItem, productService):
                    case CpuModuleSlotPositionInRack when !IsCpuFolder(catalogItem) && !IsCpuArticle(catalogItem):
                        continue;
                }

                // At other positions only CPU and power module folders are skipped, not articles.
                if (slot.SlotPositionInRack != PowerModuleSlotPositionInRack && slot.SlotPositionInRack != CpuModuleSlotPositionInRack)
                {
                    var isCpu = IsCpuFolder(catalogItem);
                    var isPwrFolder = IsPowerModuleFolder(catalogItem);

                    if (isCpu || isPwrFolder) { continue; }
                }
            }

            // CheckArticleFailsafe returns true on every path, so this keeps the article; only the
            // disabling it applies takes effect.
            if (catalogItem.IsArticle && !CheckArticleFailsafe(device, catalogItem, productService))
            {
                continue;
            }
            else if (!catalogItem.IsArticle)
            {
                bool ArticleFailSafe(CatalogItem item)
                {
                    return CheckArticleFailsafe(device, item, productService);
                }

                // The folder is also dropped when it is the smart filter command and SiplusCatalog
                // is truthy.
                if (!CatalogFilterHelper.HasCatalogFolderValidChildren(catalogItem, device, solutionGraph, slot, productService, ArticleFailSafe) ||
                     (CheckCatalogItemsForSmartFilter(catalogItem) && device.GetProperty("SiplusCatalog").IsTruthy()))
                {
                    continue;
                }

                if (!CatalogFilterHelper.HasCatalogFolderValidChildren(catalogItem, device, solutionGraph, slot, productService, item => true)) { continue; }
            }

            filteredCatalogItems.Add(catalogItem);
        }

        return filteredCatalogItems;
    }

    #endregion

    #region Private Methods
    private static bool HandleCommunicationBoard(CatalogItem catalogItem, List<CatalogItem> filteredCatalogItems)
    {
        // Compares only the item and its direct parent, not further ancestors; matches are kept
        // with no failsafe check.
        if (catalogItem.Id != CommunicationBoardModule && catalogItem.ParentCatalogItem.Id != CommunicationBoardModule) { return false; }

        filteredCatalogItems.Add(catalogItem);
        return true;
    }

    private static bool IsCpuFolder(CatalogItem catalogItem)
    {
        return !catalogItem.IsArticle && catalogItem.ItemOrAncestorsHaveId(Cpu);
    }
    private static bool IsCpuArticle(CatalogItem catalogItem)
    {
        return catalogItem.IsArticle && catalogItem.ItemOrAncestorsHaveId(Cpu);
    }

    private static bool IsPowerModuleFolder(CatalogItem catalogItem)
    {
        return !catalogItem.IsArticle && catalogItem.ItemOrAncestorsHaveId(PowerModule);
    }

    private static bool IsAccessory(CatalogItem catalogItem)
    {
        return catalogItem.ItemOrAncestorsHaveId(Accessories);
    }

    /// <summary>
    /// Positions 0 and 1 are always shown; any other slot is shown only when its predecessor slot
    /// is not empty.
    /// </summary>
    private static bool ShouldShowCatalog(Slot slot, ISolutionGraph solutionGraph)
    {
        return !slot.PredecessorSlotIsEmpty(solutionGraph) || slot.SlotPositionInRack == PowerModuleSlotPositionInRack || slot.SlotPositionInRack == CpuModuleSlotPositionInRack;
    }

    /// <summary>
    /// Returns whether the item is settled. On a non-SB slot, signal board items are settled by
    /// skipping them; on an SB slot, signal board items are added and all others are skipped.
    /// </summary>
    private static bool HandleSignalBoard(Slot onSlot, CatalogItem catalogItem, List<CatalogItem> filteredCatalogItems)
    {
        if (!onSlot.Name.Contains(SignalBoardSlotName)) { return catalogItem.ItemOrAncestorsHaveId(SignalBoardModule); }
        if (!catalogItem.ItemOrAncestorsHaveId(SignalBoardModule))
        {
            return true;
        }

        filteredCatalogItems.Add(catalogItem);
        return true;
    }
    /// <summary>
    /// Articles without an Mlfb are left as they are. If the device's Failsafe value is not truthy,
    /// failsafe articles outside the Cpu group are disabled; if it is truthy, non-failsafe Cpu
    /// articles are disabled. The text is StandardUnavailable for a falsy value, else
    /// FailsafeUnavailable, and it is also set as ColorStatusText.
    /// </summary>
    private static bool CheckArticleFailsafe(Device device, CatalogItem catalogItem, IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(productService);
        ArgumentNullException.ThrowIfNull(catalogItem);

        var failsafe = device.GetProperty("Failsafe")?.ToString();
        if (string.IsNullOrEmpty(failsafe)) { failsafe = bool.FalseString; }

        if (string.IsNullOrEmpty(catalogItem.Mlfb))
        {
            return true;
        }

        var articleGroups = productService.GetArticleGroupNames(catalogItem.Mlfb).ToList();

        if (!failsafe.IsTruthy())
        {
            if (productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool()
                && !articleGroups.Contains("Cpu"))
            {

                var disabledText = failsafe.IsFalsy() ? StandardUnavailable : FailsafeUnavailable;
                DisableCatalogItem(catalogItem, disabledText);
                catalogItem.ColorStatusText = disabledText;
            }

        }
        else
        {

            if (articleGroups.Contains("Cpu") && !productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool())
            {
                var disabledText = failsafe.IsFalsy() ? StandardUnavailable : FailsafeUnavailable;
                DisableCatalogItem(catalogItem, disabledText);
                catalogItem.ColorStatusText = disabledText;
            }
        }
        return true;
    }
    private static bool CheckCatalogItemsForSmartFilter(CatalogItem catalogItem)
    {
        return "OpenSmartFilterCommand" == catalogItem.Id;
    }

    /// <summary>
    /// True for items under the power module folder that have no Mlfb or are not in the PowerSupply
    /// group; empty ids and items outside that folder give false.
    /// </summary>
    private static bool FilterCatalogModuleForPowerModule(CatalogItem catalogItem, IProductService productService)
    {
        if (string.IsNullOrEmpty(catalogItem?.Id)) { return false; }
        if (!catalogItem.ItemOrAncestorsHaveId(PowerModule)) return false;

        if (string.IsNullOrEmpty(catalogItem.Mlfb)) { return true; }

        return !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "PowerSupply");
    }

    /// <summary>
    /// Replaces any earlier text ids with the single given one.
    /// </summary>
    private static void DisableCatalogItem(CatalogItem catalogItem, string textId)
    {
        catalogItem.IsEnabled = false;
        catalogItem.IsEnabledTextIds = new[] { textId };
    }


    #endregion
}
