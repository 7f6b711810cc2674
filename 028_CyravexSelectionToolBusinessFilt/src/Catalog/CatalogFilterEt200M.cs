/*
 * Decides which catalog entries are offered for a slot of an ET 200M style device. GetFilterItems
 * passes accessory and spare-part entries through unchecked. It tests each article with
 * IsArticleAllowed and keeps a folder only when one of its children passes the same test.
 * IsArticleAllowed combines a slot rule, driven by the device's Failsafe,
 * RedundantInterfacemodule, RedundantPowerSupply and ActiveBackplaneBus properties, with a
 * failsafe check that may disable an item but never drops it. The Siplus filter is initialized for
 * the device before the loop and applied to the kept list last.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterEt200M : ICatalogFilter
{
    /// <summary>
    /// InitializeFor is called with the current device at the start of every GetFilterItems call,
    /// before ApplySiplusFilter runs on the kept items.
    /// </summary>
    private readonly SiplusCatalogFilter _siplusCatalogFilter;
    /// <summary>
    /// Catalog ids matched against an item and its ancestors; entries under these folders skip
    /// every slot and failsafe check.
    /// </summary>
    private const string Accessories = "Zubehör";
    private const string SparePart = "Ersatzteile";
    /// <summary>
    /// Matched against slot.Name, not the rack position, to recognise the power supply slot.
    /// </summary>
    private const string PsSlot = "PS";
    private const string CatalogDisabledTextIdEt200MFailsafe = "CatalogDisabled.ET_200M.FailsafeModules";

    public CatalogFilterEt200M()
    {
        _siplusCatalogFilter = new SiplusCatalogFilter();
    }

    /// <summary>
    /// Every path returns true, so this never excludes an item; its only effect is disabling it
    /// with the failsafe text. A missing or empty Failsafe property counts as false. An item is
    /// disabled when no early return matches. For example, a failsafe device with article groups
    /// {Interfacemodule, ImStandard} fails all four tests. So does a non-failsafe device with an
    /// electronic module flagged IsFailsafe.
    /// </summary>
    private static bool CheckArticleFailsafe(Device device, CatalogItem catalogItem, IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(productService);
        ArgumentNullException.ThrowIfNull(catalogItem);

        var failsafe = device.GetProperty("Failsafe")?.ToString();
        if (string.IsNullOrEmpty(failsafe))
            failsafe = bool.FalseString;
        var articleGroups = productService.GetArticleGroupNames(catalogItem.Mlfb).ToList();

        if (failsafe.IsTruthy() && !articleGroups.Contains("Interfacemodule"))
            return true;

        if (articleGroups.Contains("Interfacemodule") && !articleGroups.Contains("ImStandard"))
            return true;

        if (!articleGroups.Contains("Interfacemodule") && !articleGroups.Contains("ElectronicModule"))
            return true;

        if (failsafe.IsFalsy() && !productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool())
            return true;

        catalogItem.IsEnabled = false;
        catalogItem.IsEnabledTextIds = new[]
        {
            CatalogDisabledTextIdEt200MFailsafe
        };

        return true;
    }

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
        CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        _siplusCatalogFilter.InitializeFor(device);

        var catalogItems = new List<CatalogItem>();

        foreach (var catalogItem in catalogList)
        {
            // Items inside accessory or spare-part folders, or whose parent is, are kept as they
            // are.
            if (catalogItem.ItemOrAncestorsHaveId(Accessories) ||
                catalogItem.ParentCatalogItem?.Item.ItemOrAncestorsHaveId(Accessories) == true ||
                catalogItem.ItemOrAncestorsHaveId(SparePart) ||
                catalogItem.ParentCatalogItem?.Item.ItemOrAncestorsHaveId(SparePart) == true)
            {
                catalogItems.Add(catalogItem);
                continue;
            }

            if (catalogItem.IsArticle)
            {
                if (!IsArticleAllowed(slot, device, solutionGraph, productService, catalogItem))
                    continue;
            }
            else
            {
                // A folder survives only if some child article passes the same slot and failsafe
                // test used for direct articles.
                if (!catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot,
                        productService, item => IsArticleAllowed(slot, device, solutionGraph, productService, item)))
                    continue;
            }

            catalogItems.Add(catalogItem);
        }

        catalogItems = _siplusCatalogFilter.ApplySiplusFilter(device, catalogItems, productService).ToList();

        return catalogItems;
    }

    /// <summary>
    /// Both results are computed before they are combined, so the failsafe check's disabling runs
    /// even for articles the slot check rejects.
    /// </summary>
    private static bool IsArticleAllowed(Slot slot, Device device, ISolutionGraph solutionGraph, IProductService productService, CatalogItem item)
    {
        var allowed = CheckArticleIsAllowedInSlot(device, slot, item, productService, solutionGraph);
        var failsafe = CheckArticleFailsafe(device, item, productService);
        return allowed && failsafe;
    }

    private static bool CheckArticleIsAllowedInSlot(Device device, Slot slot, CatalogItem catalogItem, IProductService productService, ISolutionGraph solutionGraph)
    {
        var isBackplaneBusActive = GraphPropertiesHelper.GetBooleanProperty(device, "ActiveBackplaneBus");
        var isDeviceFailsafe = device["Failsafe"].IsTruthy();

#pragma warning disable SA1114
        // The PS slot accepts only power supplies, and with an active backplane bus only those
        // exactly 40 mm wide.
        if (slot.Name == PsSlot)
        {
            return productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "PowerSupply") &&
                   PsFitsInBackplaneBus(catalogItem, productService, isBackplaneBusActive);
        }
#pragma warning restore SA1114

        var isDeviceRedundant = device["RedundantInterfacemodule"].IsTruthy();

        // Interface slots accept only interface modules. A redundant device also needs the
        // Redundant group, a non-redundant one rejects RedundantBundle articles, and a failsafe
        // one rejects ImStandard articles. A redundant failsafe device applies both the redundant
        // and the failsafe rule.
        if (IsInterfaceSlot(device, slot, isDeviceRedundant))
        {
            if (isDeviceRedundant)
            {
                var isArticleRedundant = productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Redundant");
                if (IsIm(catalogItem, productService) == false || isArticleRedundant == false)
                    return false;
            }

            if (!isDeviceRedundant)
            {
                if (productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "RedundantBundle"))
                    return false;
            }

            if (isDeviceFailsafe)
            {
                var isArticleStandard = productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "ImStandard");
                if (IsIm(catalogItem, productService) == false || isArticleStandard)
                    return false;
            }

            if (!isDeviceRedundant && !isDeviceFailsafe)
            {
                var isArticleRedundantBundle = productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "RedundantBundle");
                if (IsIm(catalogItem, productService) == false || isArticleRedundantBundle)
                    return false;
            }

            return true;
        }

        // Any non-PS, non-IM article is allowed when there is no active backplane bus, or the
        // article is neither 80 mm wide nor a separator module, or the rack position is 0 or
        // below.
        if (!isBackplaneBusActive ||
            (productService.GetArticlePropertyValue(catalogItem.Mlfb, "Width") != ValueWithUnitExtensions.As(80, Unit.MilliMeter) &&
             !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "SeparatorModule")) ||
            slot.SlotPositionInRack <= 0)
        {
            return !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "PowerSupply") &&
                   !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Interfacemodule");
        }

        // Otherwise the article is rejected when a bus module among the slot's articles is one of
        // the bus units listed for two 40 mm modules.
        var moduleInPreviousSlot = slot.GetArticlesAll(solutionGraph, false).FirstOrDefault(a => productService.IsMemberOfArticleGroup(a.Mlfb, "BusModule"));
        if (moduleInPreviousSlot is not null)
        {
            if (Cyravex.Business.SelectionTool.Model.Mlfbs.Et200M.ActivBusModules.GetBusUnitsForTwo40MmModules.Contains(moduleInPreviousSlot.Mlfb))
                return false;
        }

        return !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "PowerSupply") &&
               !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Interfacemodule");
    }

    private static bool PsFitsInBackplaneBus(CatalogItem catalogItem, IProductService productService, bool activeBackplane)
    {
        return !activeBackplane ||
               productService.GetArticlePropertyValue(catalogItem.Mlfb, "Width") == ValueWithUnitExtensions.As(40, Unit.MilliMeter);
    }

    private static bool IsIm(ICatalogItem catalogItem, IProductService productService)
        => productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Interfacemodule");

    /// <summary>
    /// The interface slot is rack position 1, or 2 with a redundant power supply, and a redundant
    /// interface module adds the next position. For example, redundant PS plus redundant IM gives
    /// positions 2 and 3.
    /// </summary>
    private static bool IsInterfaceSlot(IBusinessObject device, Slot slot, bool isRedundant)
    {
        var isDeviceRedundantPowerSupply = device["RedundantPowerSupply"].IsTruthy();
        if (!isDeviceRedundantPowerSupply && slot.SlotPositionInRack == 1)
            return true;
        if (isDeviceRedundantPowerSupply && slot.SlotPositionInRack == 2)
            return true;

        if (!isDeviceRedundantPowerSupply && isRedundant)
        {
            if (slot.SlotPositionInRack == 1 || slot.SlotPositionInRack == 2)
                return true;
        }

        if (isDeviceRedundantPowerSupply && isRedundant)
        {
            if (slot.SlotPositionInRack == 2 || slot.SlotPositionInRack == 3)
                return true;
        }

        return false;
    }
}
