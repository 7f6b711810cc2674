/*
 * Decides which catalog entries are offered for a slot, and which of them are shown disabled with
 * a text key. GetFilterItems walks the incoming list once and routes each entry by its slot: no
 * slot, an extension rack, the slot named "100", rack position 1 (or position 2 on a redundant
 * device), or a later position. It then runs the matching private checks, most of which call
 * CatalogFilterHelper.DisableCatalogItem and keep the entry rather than dropping it. The checks
 * read device properties, the modules already plugged through ISolutionGraph, and article groups
 * and properties from IProductService. Entries that survive the loop go to the optional motion
 * filter and then to the Siplus filter.
 */
using Cyravex.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.SelectionTool.Business.Filters.Helper;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>
/// Holds a motion filter and its own Siplus filter; GetFilterItems calls InitializeFor(device) on
/// the Siplus filter at the start of every run before using it at the end.
/// </summary>
public class CatalogFilterEt200Sp : ICatalogFilter
{
    /// <summary>
    /// Catalog item Ids matched against an item or its ancestors; they must equal the Ids in the
    /// catalog tree, and Et200SpCp and Et200SpMs are also passed to IProductService as article
    /// group names.
    /// </summary>
    private const string Accessories = "ET200_SP_Accessory";
    private const string CentralModules = nameof(CentralModules);
    private const string OpenControllers = nameof(OpenControllers);
    private const string Et200SpIm = "ET200_SP_IM";
    private const string Et200SpEm = "ET200_SP_EM";
    private const string Et200SpPowerModule = "PowerModule";
    private const string Et200SpReserveModule = "Reservemodul";
    private const string Et200SpCm = "ET200_SP_CM";
    private const string Et200SpBaseCarrier = "BaseCarrier";
    private const string Et200SpBaseUnit = "ET200_SP_BU";
    private const string Et200SpTm = "Technology";
    private const string Et200Al = "ET200_AL";
    private const string Et200SpBusAdapterEt200Al = "BusAdapterEt200Al";
    private const string Et200SpCp = nameof(Et200SpCp);
    private const string Et200SpPs = "ET200_SP_PS";
    private const string GoToSignalConverterCommand = nameof(GoToSignalConverterCommand);
    private const string GoToTimCommand = nameof(GoToTimCommand);
    private const string Et200SpMs = "MotorStarter";

    /// <summary>
    /// Compared with each accessory's BuType property in IsBaseCarrier; built once for the type.
    /// </summary>
    private static readonly ValueWithUnit BaseCarrier = nameof(BaseCarrier).As(Unit.String);

    private readonly ICpuLoadStatusCatalogFilter _motionFilter;
    private readonly SiplusCatalogFilter         _siplusCatalogFilter;

    /// <summary>
    /// motionFilter may be null, and GetFilterItems then keeps the list as it stands after the
    /// loop. The Siplus filter is created here and belongs to this instance.
    /// </summary>
    public CatalogFilterEt200Sp(ICpuLoadStatusCatalogFilter motionFilter)
    {
        _motionFilter = motionFilter;
        _siplusCatalogFilter = new SiplusCatalogFilter();
    }

    /// <summary>
    /// Folder Ids accepted by CheckCatalogItemsForNextSlot for slots after the IM slots; an entry
    /// is kept only if it or an ancestor has one of these Ids. A new iterator is built on each
    /// read.
    /// </summary>
    private static IEnumerable<string> Folders
    {
        get
        {
            yield return Accessories;
            yield return Et200SpEm;
            yield return Et200SpPowerModule;
            yield return Et200SpReserveModule;
            yield return Et200SpCm;
            yield return Et200SpBaseCarrier;
            yield return Et200SpBaseUnit;
            yield return Et200SpTm;
            yield return Et200SpBusAdapterEt200Al;
        }
    }

    /// <summary>
    /// Gives its verdict by disabling the item with a standard-module or failsafe-module text;
    /// every path after the argument checks returns true, so the outcome is stored on the item. An
    /// empty or missing Failsafe property is read as false.
    /// </summary>
    private static bool CheckArticleFailsafe(Device device, CatalogItem catalogItem, IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(device, nameof(device));
        ArgumentNullException.ThrowIfNull(productService, nameof(productService));

        ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));

        var failsafeProperty = device.GetProperty("Failsafe");
        var deviceFailsafe   = failsafeProperty?.ToString();

        if (string.IsNullOrEmpty(deviceFailsafe))
        {
            deviceFailsafe = bool.FalseString;
        }

        // Entries without an Mlfb, such as folders and commands, are not judged here.
        if (string.IsNullOrEmpty(catalogItem.Mlfb))
        {
            return true;
        }

        var articleGroups             = productService.GetArticleGroupNames(catalogItem.Mlfb).ToList();
        var isCatalogItemFailSafeArticle = productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool();

        #region CPU without failsafe

        // The order matters, because the early returns below accept an item before the
        // device-failsafe branch can disable it. Example: on a non-failsafe device a standard
        // article returns here untouched.
        if (deviceFailsafe.IsFalsy() && !isCatalogItemFailSafeArticle)
        {
            return true;
        }

        #endregion

        #region Failsafe CPU

        // A failsafe CPU is enabled whatever the device's Failsafe value is.
        if (isCatalogItemFailSafeArticle && articleGroups.Contains("Cpu"))
        {
            return true;
        }

        #endregion

        #region Failsafe interface module

        // A failsafe interface module is likewise enabled on any device.
        if (isCatalogItemFailSafeArticle && articleGroups.Contains("Interfacemodule"))
        {
            return true;
        }

        #endregion

        #region Failsafe motor starter

        // On a falsy device this accepts a failsafe motor starter; on a failsafe device the same
        // article is accepted by the first branch below instead.
        if (deviceFailsafe.IsFalsy() && isCatalogItemFailSafeArticle && articleGroups.Contains(Et200SpMs))
        {
            return true;
        }

        #endregion

        #region Servo Drive

        // Servo drive technology modules are accepted in every failsafe combination.
        if (articleGroups.Contains("TechnologyModuleServoDrive"))
        {
            return true;
        }

        #endregion

        // Here a failsafe device meets standard or failsafe articles that none of the branches
        // above took.
        if (deviceFailsafe.IsTruthy())
        {
            #region Interface or CPU failsafe standard module

            // Any article outside both the Cpu and Interfacemodule groups stays enabled on a
            // failsafe device, failsafe or not.
            if (!articleGroups.Contains("Interfacemodule") &&
                !articleGroups.Contains("Cpu"))
            {
                return true;
            }

            // Standard interface modules are kept, but those also in group ImBasic are disabled;
            // failsafe interface modules already returned above.
            if (articleGroups.Contains("Interfacemodule") &&
                !articleGroups.Contains("Cpu"))
            {
                if (articleGroups.Contains("ImBasic"))
                {
                    CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.StandardModules");
                }

                return true;
            }

            #endregion

            #region Cpu failsafe standard module

            // Example: on a failsafe device, an article in Cpu whose IsFailsafe is false gets the
            // StandardModules text.
            if (articleGroups.Contains("Cpu") &&
                !isCatalogItemFailSafeArticle)
            {
                CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.StandardModules");
                return true;
            }

            #endregion
        }

        // Reached by entries no branch above accepted, such as a failsafe article that is not a
        // CPU, interface module, motor starter or servo drive, on a device whose Failsafe value is
        // falsy.
        CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.FailsafeModules");
        return true;
    }

    /// <summary>
    /// Restricts only articles in the Et200SpCp group. They stay enabled on a rack with no plugged
    /// modules or when slot 1 holds a CPU that is not an open controller; otherwise they get the
    /// NoOrWrongCpu text. Every path returns true.
    /// </summary>
    private static bool CheckArticleCpuRequirement(CatalogItem catalogItem, IProductService productService, Rack rack, ISolutionGraph solutionGraph)
    {
        ArgumentNullException.ThrowIfNull(productService, nameof(productService));
        ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));

        if (!productService.GetArticleGroupNames(catalogItem.Mlfb).ToList().Contains(Et200SpCp))
        {
            return true;
        }

        if (!rack.GetPluggedModules(solutionGraph).ToList().Any())
        {
            return true;
        }

        if (IsCpuPlugged(rack, solutionGraph, productService))
        {
            return true;
        }

        CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.NoOrWrongCpu");
        return true;
    }

    /// <summary>
    /// Looks only at the module in rack slot 1. A module there that is in both Cpu and
    /// OpenController returns false here and true in IsOpenControllerPlugged; a null rack or an
    /// empty slot returns false.
    /// </summary>
    private static bool IsCpuPlugged(Rack rack, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (rack == null)
        {
            return false;
        }

        var module = solutionGraph.GetModule(rack.GetSlot(1, solutionGraph));

        return module != null && productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu") &&
               !productService.IsMemberOfArticleGroup(module.Mlfb, "OpenController");
    }

    private static bool IsOpenControllerPlugged(Rack rack, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (rack == null)
        {
            return false;
        }

        var module = solutionGraph.GetModule(rack.GetSlot(1, solutionGraph));
        return module != null && productService.IsMemberOfArticleGroup(module.Mlfb, "OpenController");
    }

    /// <summary>
    /// Walks up ParentCatalogItem recursively: true if the item or any ancestor has Id Et200Al,
    /// false once the chain ends in null.
    /// </summary>
    private static bool CheckCatalogItemAlFirstSlot(CatalogItem catalogItem)
    {
        if (null == catalogItem)
        {
            return false;
        }

        if (catalogItem.Id == Et200Al)
        {
            return true;
        }

        return CheckCatalogItemAlFirstSlot(catalogItem.ParentCatalogItem?.Item);
    }

    /// <summary>
    /// Disables only the entry with that exact Id, and only when the target slot is at rack
    /// position 2; any non-null item returns true.
    /// </summary>
    private static bool CheckCatalogItemsForBaseUnitCover20Mm(CatalogItem catalogItem, Slot selectedSlot)
    {
        if (null == catalogItem)
        {
            return false;
        }

        if (string.IsNullOrEmpty(catalogItem.Mlfb))
        {
            return true;
        }
        
        if (!IsSlotAfterInterfaceModule(selectedSlot))
        {
            return true;
        }

        if ("6ES7133-6CV20-1AM0" == catalogItem.Id)
        {
            CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.BaseUnitCover20mm");
        }

        return true;
    }

    /// <summary>
    /// Rack position 2 is taken as the slot right after the module in position 1.
    /// </summary>
    private static bool IsSlotAfterInterfaceModule(Slot selectedSlot)
    {
        return selectedSlot.SlotPositionInRack == 2;
    }

    /// <summary>
    /// Acts only at slot position 2. There, an article whose Id is in group EnergyMeter stays
    /// enabled only if the device's racks hold modules found for the group list
    /// Interfacemodule+HighFeature or Interfacemodule+Cpu. Without a parent device it is disabled.
    /// A null item returns false; items without an Mlfb pass.
    /// </summary>
    public static bool CheckCatalogItemsForEnergyMeter(CatalogItem catalogItem, Slot selectedSlot, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (catalogItem == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(catalogItem.Mlfb))
        {
            return true;
        }

        if (!IsSlotAfterInterfaceModule(selectedSlot))
        {
            return true;
        }

        // The group lookup uses the item's Id, not its Mlfb.
        if (productService.IsMemberOfArticleGroup(catalogItem.Id, "EnergyMeter"))
        {
            var dev = solutionGraph.GetParent<Device>(selectedSlot);
            if (dev != null)
            {
                var modulesArticleGroupIm = dev.GetPluggedModulesInRacksByArticleGroups(new List<string>() { "Interfacemodule", "HighFeature" }, solutionGraph, productService).ToList();
                if (modulesArticleGroupIm.Any())
                {
                    return true;
                }

                var modulesArticleGroupCpu = dev.GetPluggedModulesInRacksByArticleGroups(new List<string>() { "Interfacemodule", "Cpu" }, solutionGraph, productService).ToList();
                if (modulesArticleGroupCpu.Any())
                {
                    return true;
                }
            }

            CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.EnergyMeterNextIm");
        }

        return true;
    }

    /// <summary>
    /// Checkt ob der <see cref="CatalogItem"/> an die IM passen würde und filtert bei vorhandener Redundanz anderes aus.
    /// </summary>
    /// <param name="device">Device.</param>
    /// <param name="catalogItem">CatalogItem</param>
    /// <param name="productService">Produkt-Service.</param>
    /// <returns>true wenn der Eintrag angezeigt wird, ansonsten false.</returns>
    private static bool CheckCatalogItemsForImSlot(Device device, CatalogItem catalogItem, IProductService productService)
    {
        // The recursion climbs to the root. Each level repeats the failsafe and redundancy checks
        // and may disable that level's item. The first level whose Id is Et200SpIm, CentralModules
        // or OpenControllers ends the walk with true. If the chain runs out, the null parent
        // returns false and GetFilterItems drops the entry.
        if (catalogItem == null)
        {
            return false;
        }

        if (!CheckArticleFailsafe(device, catalogItem, productService))
        {
            return false;
        }

        // A false from CheckForRedundancy at any level removes the entry.
        if (!CheckForRedundancy(device, catalogItem, productService))
        {
            return false;
        }

        switch (catalogItem.Id)
        {
            case Et200SpIm:
            case CentralModules:
            case OpenControllers:
                return true;
        }

        // These checks apply only to article levels. CPUs whose engineering-system property asks
        // for an unsupported integration are disabled, and articles that fail the Sizer CPU Mlfb
        // check get the OnlyWithSizerCpu text.
        if (catalogItem.IsArticle)
        {
            CheckForEngineeringSystem(catalogItem, device, productService);
        }

        if (catalogItem.IsArticle && !CatalogFilterHelper.CheckCatalogItemForSizerCpuMlfb(device, catalogItem))
        {
            CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.OnlyWithSizerCpu");
        }

        // With MotionEnabled set, articles outside group MotionCapable are disabled; folders
        // always pass CheckForMotionControl.
        if (device.GetProperty("MotionEnabled").IsTruthy())
        {
            if (!CheckForMotionControl(catalogItem, productService))
            {
                CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.ModuleNotCompatibleWithMotionControl");
            }
        }

        return CheckCatalogItemsForImSlot(device, catalogItem.ParentCatalogItem?.Item, productService);
    }

    /// <summary>
    /// With Redundancy set, an entry is kept only under Et200SpIm (a folder, or an article in group
    /// Redundant) or under Accessories. Without Redundancy, any article in group Redundant is
    /// removed. Example: on a redundant device a standard article under Et200SpIm returns false.
    /// </summary>
    private static bool CheckForRedundancy(Device device, CatalogItem catalogItem, IProductService productService)
    {
        if (device.GetProperty("Redundancy").IsTruthy())
        {
            return CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, Et200SpIm) && (catalogItem.IsFolder || productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Redundant"))
                || CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, Accessories);
        }

        return !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Redundant");
    }

    private static bool CheckForMotionControl(CatalogItem catalogItem, IProductService productService)
    {
        return catalogItem.IsFolder || productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "MotionCapable");
    }

    /// <summary>
    /// Recursive ancestor walk against Folders; reaching the end of the chain returns false, and
    /// GetFilterItems then drops the entry.
    /// </summary>
    private static bool CheckCatalogItemsForNextSlot(CatalogItem catalogItem)
    {
        if (null == catalogItem)
        {
            return false;
        }

        if (Folders.Contains(catalogItem.Id))
        {
            return true;
        }

        return CheckCatalogItemsForNextSlot(catalogItem.ParentCatalogItem?.Item);
    }

    /// <summary>
    /// Applies only to items whose Id is in group BA-Send. First, if the previous slot holds a
    /// module, the item is disabled unless that module is in one of the five listed groups. Then it
    /// is disabled if any rack of the device has an ImBasic or ImHighSpeed module. Every path
    /// returns true.
    /// </summary>
    private static bool CheckForBaSend(CatalogItem catalogItem, Device device, Slot slot, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (!productService.IsMemberOfArticleGroup(catalogItem.Id, "BA-Send"))
        {
            return true;
        }

        var predecessorSlot = slot.GetPredecessorSlot(solutionGraph);

        if (null != predecessorSlot)
        {
            var predecessorModule = predecessorSlot.PluggedModule(solutionGraph);
            if (null != predecessorModule)
            {
                var predecessorModuleArticleGroupNames = productService.GetArticleGroupNames(predecessorModule.Mlfb);
                if (!predecessorModuleArticleGroupNames.Intersect(new List<string>() { "Interfacemodule", Et200SpCp, "Cpu", "DpMasterInterface", "CommunicationModule" }).Any())
                {
                    CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.CatalogDisabledTextIdBaSendOnlyNextSupportedModules");
                }
            }
        }

        if (!device.GetPluggedModulesInRacksByArticleGroup("ImBasic", solutionGraph, productService).Any() &&
            !device.GetPluggedModulesInRacksByArticleGroup("ImHighSpeed", solutionGraph, productService).Any())
        {
            return true;
        }

        CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.BaSendNotWithController");
        return true;
    }

    /// <summary>
    /// Only CPU articles are affected. A property value that is not a string reads as null, and
    /// null, empty, NoChoice or the other listed value keep the CPU enabled; any other string
    /// disables it.
    /// </summary>
    private static void CheckForEngineeringSystem(CatalogItem catalogItem, Device device, IProductService productService)
    {
        if (!productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Cpu"))
        {
            return;
        }

        var prop = device.GetProperty("IntegrationToEngineeringSystem") as string;
        if (string.IsNullOrEmpty(prop) || prop == "NoChoice" || prop == "IntegrationOverTiaPortalNativeOrHsp")
        {
            return;
        }

        CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.OnlyWithTiaPortal");
    }

    /// <summary>
    /// Items whose Id is in DpMasterInterface are disabled unless a CPU is plugged somewhere in the
    /// device's racks and the slot is at position 2. All other items pass unchanged, and every path
    /// returns true.
    /// </summary>
    private static bool CheckForOnlyCmDpMaster(CatalogItem catalogItem, Device device, Slot slot, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (device.GetPluggedModulesInRacksByArticleGroup("Cpu", solutionGraph, productService).Any())
        {
            if (!productService.IsMemberOfArticleGroup(catalogItem.Id, "DpMasterInterface"))
            {
                return true;
            }

            if (IsSlotAfterInterfaceModule(slot))
            {
                return true;
            }
        }
        else if (!productService.IsMemberOfArticleGroup(catalogItem.Id, "DpMasterInterface"))
        {
            return true;
        }

        CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.OnlyForCpu");
        return true;
    }

    /// <summary>
    /// Builds the result in catalog order; each entry is either added, possibly disabled, or left
    /// out. Entries are handled in this order: the two command shortcuts, then multi-field and
    /// charging-module incompatibility, then removal of the bus-adapter folder under redundancy,
    /// then routing by slot.
    /// </summary>
    public IEnumerable<CatalogItem> GetFilterItems
        (Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        // Must run before ApplySiplusFilter at the end of the method.
        _siplusCatalogFilter.InitializeFor(device);
        var catalog = new List<CatalogItem>();
        // Created once per call and reused for every article.
        var compatibilityChecker = new Et200SpMultiFieldCompatibilityChecker(productService);
        var hasRedundancy = device.GetProperty("Redundancy").IsTruthy();
        var onlyModulesWithBaseCarrierAllowed = OnlyModulesWithBaseCarrierAllowed(productService, solutionGraph, slot);
        foreach (var item in catalogList)
        {
            if (item.ItemOrAncestorsHaveId(GoToSignalConverterCommand))
            {
                catalog.Add(item);
                continue;
            }

            // The TIM command is added directly only at rack position 1 when slot 1 holds a CPU or
            // an open controller; otherwise it falls through to the normal checks below.
            if (item.ItemOrAncestorsHaveId(GoToTimCommand))
            {
                if (slot?.SlotPositionInRack == 1)
                {
                    var rack = slot.GetRack(solutionGraph);
                    if (IsCpuPlugged(rack, solutionGraph, productService) || IsOpenControllerPlugged(rack, solutionGraph, productService))
                    {
                        catalog.Add(item);
                        continue;
                    }
                }
            }

            // An entry disabled here is still added, and it skips every later check, including the
            // slot routing.
            if (item.IsArticle && IsIncompatibleWithSelectedMultiFieldProtocol(item.Mlfb, device, solutionGraph, compatibilityChecker))
            {
                CatalogFilterHelper.DisableCatalogItem(item, "CatalogDisabled.ET_200SP.MultiFieldProtocolNotCompatible");
                catalog.Add(item);
            }
            else if (item.IsArticle && IsTmEccAndIncompatibleWithIm(item.Mlfb, device, solutionGraph, productService))
            {
                CatalogFilterHelper.DisableCatalogItem(item, "CatalogDisabled.ET_200SP.TmEccNotCompatible");
                catalog.Add(item);
            }
            else if (hasRedundancy && item.ItemOrAncestorsHaveId(Et200SpBusAdapterEt200Al))
            {
                // On a redundant device the bus-adapter folder and everything below it is left
                // out.
                continue;
            }
            else if (null == slot)
            {
                // Without a slot no further check runs.
                catalog.Add(item);
            }
            else
            {
                var rack = slot.GetRack(solutionGraph);
                // If the rack cannot be found, nothing is added for this entry.
                if (rack != null)
                {
                    // Servo drive and EStarter articles are disabled when slot 1 holds the module
                    // matched by CheckForBasicInterfaceModule. ColorStatusText is set to the same
                    // key as the disable text.
                    if (productService.IsMemberOfArticleGroup(item.Mlfb, "TechnologyModuleServoDrive") ||
                        productService.IsMemberOfArticleGroup(item.Mlfb, "EStarter"))
                    {
                        if (CheckForBasicInterfaceModule(rack, solutionGraph))
                        {
                            CatalogFilterHelper.DisableCatalogItem(item, "CatalogDisabled.ET_200SP.OnlyWithoutBasicInterfaceModule");
                            item.ColorStatusText = "CatalogDisabled.ET_200SP.OnlyWithoutBasicInterfaceModule";
                        }
                    }

                    // In an extension rack, only entries under the Et200Al folder are offered.
                    // They are checked against the modules in the rack's other slots, and all
                    // other entries are dropped.
                    if (rack.RackType == "Extension")
                    {
                        bool isSlotAlFirstSlot = CheckCatalogItemAlFirstSlot(item);
                        if (isSlotAlFirstSlot)
                        {
                            // Because the selected slot is excluded, the module already in it does
                            // not count against the candidates.
                            var allSlots = rack.GetAllSlots(solutionGraph).Where(s => s.SlotPositionInRack != slot.SlotPositionInRack).ToList();
                            DisableAlModulesIf3Rc7ModulePlugged(allSlots, item, productService, solutionGraph);
                            Disable3Rc7ModulesIfAlModulePlugged(allSlots, item, productService, solutionGraph);

                            catalog.Add(item);
                        }
                    }
                    else if (!CheckCatalogItemAlFirstSlot(item))
                    {
                        // In other racks, entries under Et200Al are dropped. Accessories are added
                        // in every slot except the one named "100", and they skip the checks
                        // below.
                        if (item.ItemOrAncestorsHaveId(Accessories))
                        {
                            if (slot.Name != 100.ToString())
                            {
                                catalog.Add(item);
                            }
                        }
                        else
                        {
                            // Once a lower slot carries a base-carrier accessory, modules that are
                            // not 15 mm wide or that are in group Siplus are disabled; see
                            // OnlyModulesWithBaseCarrierAllowed.
                            if (item.IsArticle && item.ArticleType == "Module" && onlyModulesWithBaseCarrierAllowed && !SupportsBaseCarrier(productService, item))
                            {
                                CatalogFilterHelper.DisableCatalogItem(item, "CatalogDisabled.ET_200SP.Only15MmModulesAfterBaseCarrier");
                            }

                            // Slot "100" admits only power-supply entries;
                            // CheckCatalogItemsForPowerSupplySlot returns false for all others, so
                            // they are dropped.
                            if (slot.Name == 100.ToString())
                            {
                                if (!CheckCatalogItemsForPowerSupplySlot(item, productService))
                                {
                                    continue;
                                }
                            }
                            else if (slot.SlotPositionInRack == 1 || hasRedundancy && slot.SlotPositionInRack == 2)
                            {
                                // Because && binds tighter than ||, position 1 always uses the
                                // IM-slot check, and position 2 uses it only on a redundant
                                // device.
                                if (!CheckCatalogItemsForImSlot(device, item, productService))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                try
                                {
                                    // For later positions the previous slot must be occupied. The
                                    // first entry met while it is empty hits break, which ends the
                                    // whole foreach. Later entries are never looked at, and only
                                    // those added so far reach the final filters.
                                    if (!CatalogFilterHelper.PredecessorSlotIsEmpty(slot, solutionGraph))
                                    {
                                        // The ex-module rules run first and may disable the item;
                                        // each check below then either drops it with continue or
                                        // disables it.
                                        CheckExModuleRestrictions(item, slot, solutionGraph, productService);

                                        // Entries outside the Folders list are dropped here.
                                        if (!CheckCatalogItemsForNextSlot(item))
                                        {
                                            continue;
                                        }

                                        if (item.IsArticle && !CheckForOnlyCmDpMaster(item, device, slot, solutionGraph, productService))
                                        {
                                            continue;
                                        }

                                        if (item.IsArticle && !CheckForBaSend(item, device, slot, solutionGraph, productService))
                                        {
                                            continue;
                                        }

                                        if (item.IsArticle && !CheckCatalogItemsForBaseUnitCover20Mm(item, slot))
                                        {
                                            continue;
                                        }

                                        // Motor starter smart-filter commands are added at once,
                                        // skipping the remaining checks and the valve-terminal
                                        // checks below.
                                        if (IsMotorstarterSmartFilter(item))
                                        {
                                            catalog.Add(item);
                                            continue;
                                        }

                                        // Smart-filter folders are hidden when the device has
                                        // SiplusCatalog set.
                                        if (!item.IsArticle && FilterHelperEt200SpSpHa.CheckCatalogItemsForSmartFilter(item) && device.GetProperty("SiplusCatalog").IsTruthy())
                                        {
                                            continue;
                                        }

                                        if (item.IsArticle && !CheckArticleFailsafe(device, item, productService))
                                        {
                                            continue;
                                        }

                                        // A valve terminal is disabled when any rack of the device
                                        // has an ImHighSpeed module.
                                        if (IsValveTerminal(item.Mlfb, productService))
                                        {
                                            SetValveTerminalArticleEnabled(device, item, solutionGraph, productService);
                                        }

                                        // A folder is dropped when CatalogFilterHelper finds no
                                        // valid child; CheckArticleFailsafe is passed as the
                                        // per-child predicate.
                                        if (!item.IsArticle && !CatalogFilterHelper.HasCatalogFolderValidChildren
                                        (item, device, solutionGraph, slot, productService,
                                            i => CheckArticleFailsafe(device, i, productService)))
                                        {
                                            continue;
                                        }

                                        if (item.IsArticle && !CheckArticleCpuRequirement(item, productService, rack, solutionGraph))
                                        {
                                            continue;
                                        }

                                        // The ex-module test reads the Mlfb of the parent catalog
                                        // item, not the item's own.
                                        if (Has155_6HsIm(rack, solutionGraph) && FilterHelperEt200SpSpHa.IsExModule(item.ParentCatalogItem.Mlfb, productService))
                                        {
                                            CatalogFilterHelper.DisableCatalogItem(item, "CatalogDisabled.ET_200SP.ExModuleNotSupportedWithIm");
                                        }

                                        // Communication modules flagged by Et200SpHelper are
                                        // disabled when the article in slot 1 is in group
                                        // Profibus.
                                        if (item.IsArticle && Et200SpHelper.IsProfibusIncompatibleCommModule(item.Mlfb, productService) &&
                                            HasProfibusIm(rack, solutionGraph, productService))
                                        {
                                            CatalogFilterHelper.DisableCatalogItem(item, "CatalogDisabled.ET_200SP.OnlyWithProfinet");
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Any exception in these checks is logged as a warning and,
                                    // like an empty previous slot, stops the whole loop.
                                    GLog.Warning(this, e);
                                    break;
                                }
                            }

                            // Every entry that reaches this point is checked, including those for
                            // slot "100" and the IM slots. Modules next to a valve terminal may
                            // still be disabled here before the entry is added.
                            CheckIsValveTerminalPredecessor(slot, productService, item, solutionGraph);
                            CheckIsValveTerminalWithPotDisPredecessor(slot, productService, item, solutionGraph);
                            CheckIsValveTerminalWithCoverOrPotDisPredecessor(slot, productService, item, rack, solutionGraph);
                            catalog.Add(item);
                        }
                    }
                }
            }
        }

        // The motion filter runs first and the Siplus filter second; both receive the whole list,
        // disabled entries included.
        catalog = _motionFilter?.ApplyMotionFilter(catalog, productService, solutionGraph, device) ?? catalog;
        catalog = _siplusCatalogFilter.ApplySiplusFilter(device, catalog, productService);

        return catalog;
    }

    /// <summary>
    /// True when the rack is not of device type Et200Al and some module plugged at a lower rack
    /// position has an accessory whose BuType equals BaseCarrier. Example: with a base carrier on
    /// the module in position 3, selecting position 5 gives true, while selecting position 3 gives
    /// false, since only strictly lower positions count. A null slot gives false.
    /// </summary>
    private static bool OnlyModulesWithBaseCarrierAllowed(IProductService productService, ISolutionGraph graph, Slot slot)
    {
        var rack = slot?.GetRack(graph);
        if (rack == null || productService.IsMemberOfDeviceType(rack.Mlfb, Et200Al))
        {
            return false;
        }

        return rack.GetPluggedModules(graph)
            .Where(m => m.GetSlotIncoming(graph).SlotPositionInRack < slot.SlotPositionInRack)
            .SelectMany(m => m.GetAccessories(graph))
            .Any(a => IsBaseCarrier(productService, a));
    }

    /// <summary>
    /// If another slot in the rack holds a module in both IntelligentLinkModule and ET200ALModule,
    /// every article not in IntelligentLinkModule is disabled with NotCombinable.
    /// </summary>
    private static void DisableAlModulesIf3Rc7ModulePlugged(IEnumerable<Slot> allSlots, CatalogItem catalogItem, IProductService productService, ISolutionGraph solutionGraph)
    {
        if (allSlots.Any(slot => IsMemberOfArticleGroupIntelligentLinkModule(productService, solutionGraph, slot)
                                 && IsMemberOfArticleGroupEt200AlModule(productService, solutionGraph, slot))
            && !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "IntelligentLinkModule")
            && catalogItem.IsArticle)
        {
            CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.NotCombinable");
        }
    }

    /// <summary>
    /// The mirror rule: if another slot holds an ET200ALModule that is not an
    /// IntelligentLinkModule, articles in IntelligentLinkModule are disabled. Folders pass both
    /// rules.
    /// </summary>
    private static void Disable3Rc7ModulesIfAlModulePlugged(IEnumerable<Slot> allSlots, CatalogItem catalogItem, IProductService productService, ISolutionGraph solutionGraph)
    {
        if (allSlots.Any(slot => !IsMemberOfArticleGroupIntelligentLinkModule(productService, solutionGraph, slot) && IsMemberOfArticleGroupEt200AlModule(productService, solutionGraph, slot))
            && productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "IntelligentLinkModule")
            && catalogItem.IsArticle)
        {
            CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.NotCombinable");
        }
    }

    private static bool IsMemberOfArticleGroupEt200AlModule(IProductService productService, ISolutionGraph solutionGraph, Slot slot)
    {
        return productService.IsMemberOfArticleGroup(slot.PluggedModule(solutionGraph)?.Mlfb, "ET200ALModule");
    }

    private static bool IsMemberOfArticleGroupIntelligentLinkModule(IProductService productService, ISolutionGraph solutionGraph, Slot slot)
    {
        return productService.IsMemberOfArticleGroup(slot.PluggedModule(solutionGraph)?.Mlfb, "IntelligentLinkModule");
    }

    /// <summary>
    /// When the slot directly before holds a valve terminal, only base unit covers, pot modules and
    /// folders stay enabled.
    /// </summary>
    private static void CheckIsValveTerminalPredecessor(Slot slot, IProductService productService, CatalogItem catalogItem, ISolutionGraph graph)
    {
        if (!IsValveTerminalPredecessorOf(slot, graph, productService))
        {
            return;
        }

        if (IsBaseUnitCover(productService, catalogItem.Mlfb) || IsPotModule(productService, catalogItem.Mlfb)
                                                              || catalogItem.IsFolder)
        {
            return;
        }

        CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.ValveTerminal");
    }

    private static bool IsPotModule(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "PotModule");
    }

    private static bool IsBaseUnitCover(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "BaseUnitCover");
    }

    /// <summary>
    /// When the previous slot holds a pot module and the slot before that holds a valve terminal,
    /// only the groups in CheckIfMemberIsAllowedArticleGroup and folders stay enabled.
    /// </summary>
    private static void CheckIsValveTerminalWithPotDisPredecessor(Slot slot, IProductService productService, CatalogItem catalogItem, ISolutionGraph graph)
    {
        if (!HasValveTerminalAndPotDisAsPredecessor(slot, graph, productService))
        {
            return;
        }

        if (CheckIfMemberIsAllowedArticleGroup(productService, catalogItem)
            || catalogItem.IsFolder)
        {
            return;
        }

        CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.ValveTerminalAndPotDis");
    }

    /// <summary>
    /// Looks at the whole rack, which GetFilterItems has already checked for null. If any valve
    /// terminal is directly followed by a base unit cover, every slot after the first such terminal
    /// allows only the listed groups, further valve terminals and folders. Example: terminal at 4
    /// and cover at 5; selecting 7 gives 7 &gt; 4, so the rule applies.
    /// </summary>
    private static void CheckIsValveTerminalWithCoverOrPotDisPredecessor(Slot slot, IProductService productService, CatalogItem catalogItem, Rack rack, ISolutionGraph graph)
    {
        if (!HasValveTerminalAndCoverAsPredecessor(slot, rack, graph, productService))
        {
            return;
        }

        if (CheckIfMemberIsAllowedArticleGroup(productService, catalogItem) || IsValveTerminal(catalogItem.Mlfb, productService)
            || catalogItem.IsFolder)
        {
            return;
        }

        CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.ValveTerminalAndCover");
    }

    /// <summary>
    /// Shared allow-list for two valve-terminal rules: base unit cover, Powermodule, motor starter,
    /// pot module or ex module.
    /// </summary>
    private static bool CheckIfMemberIsAllowedArticleGroup(IProductService productService, CatalogItem catalogItem)
    {
        return IsBaseUnitCover(productService, catalogItem.Mlfb) || IsPowerModule(productService, catalogItem.Mlfb)
                                                                 || IsMotorStarter(productService, catalogItem.Mlfb) || IsPotModule(productService, catalogItem.Mlfb)
                                                                 || IsExModule(productService, catalogItem.Mlfb);
    }

    private static bool IsMotorStarter(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, Et200SpMs);
    }

    /// <summary>
    /// The group is spelled Powermodule, unlike the folder Id PowerModule held in
    /// Et200SpPowerModule.
    /// </summary>
    private static bool IsPowerModule(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "Powermodule");
    }

    private static bool IsExModule(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "ExModule");
    }

    private static bool HasValveTerminalAndPotDisAsPredecessor(Slot slot, ISolutionGraph graph, IProductService productService)
    {
        var predecessorSlot = slot.GetPredecessorSlot(graph);
        return IsPotModule(productService, predecessorSlot?.PluggedModule(graph)?.Mlfb)
               && IsValveTerminalPredecessorOf(predecessorSlot, graph, productService);
    }

    /// <summary>
    /// The Count check guards Min, which throws on an empty sequence.
    /// </summary>
    private static bool HasValveTerminalAndCoverAsPredecessor(Slot slot, Rack rack, ISolutionGraph graph, IProductService productService)
    {
        var allSlots = rack.GetAllSlots(graph);
        var valveSlots = GetValveTerminalSlotsWithCoverAsSuccessor(graph, productService, allSlots);
        return valveSlots.Count != 0 && slot.SlotPositionInRack > valveSlots.Min(s => s.SlotPositionInRack);
    }

    /// <summary>
    /// Collects every slot whose module is a valve terminal and whose next slot holds a base unit
    /// cover.
    /// </summary>
    private static List<Slot> GetValveTerminalSlotsWithCoverAsSuccessor(ISolutionGraph graph, IProductService productService, IEnumerable<Slot> allSlots)
    {
        return allSlots.Where(x => IsValveTerminal(x.PluggedModule(graph)?.Mlfb, productService)
                                   && HasCoverAsSuccessor(x, graph, productService)).ToList();
    }

    private static bool IsValveTerminalPredecessorOf(Slot slot, ISolutionGraph graph, IProductService productService)
    {
        var predecessorSlot = slot.GetPredecessorSlot(graph);
        return IsValveTerminal(predecessorSlot?.PluggedModule(graph)?.Mlfb, productService);
    }

    private static bool IsValveTerminal(string mlfb, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "ValveTerminal");
    }

    private static bool HasCoverAsSuccessor(Slot slot, ISolutionGraph graph, IProductService productService)
    {
        var successorSlot = slot.GetSuccessorSlot(graph);
        var successorMlfb = successorSlot?.PluggedModule(graph)?.Mlfb;

        return IsBaseUnitCover(productService, successorMlfb);
    }

    /// <summary>
    /// Reads the article plugged in slot 1 and checks it against group Profibus; no article gives
    /// false.
    /// </summary>
    private static bool HasProfibusIm(Rack rack, ISolutionGraph solutionGraph, IProductService productService)
    {
        var mlfb = rack.GetSlot(1, solutionGraph).PluggedArticle(solutionGraph)?.Mlfb;

        return mlfb != null && productService.IsMemberOfArticleGroup(mlfb, "Profibus");
    }

    private static void CheckExModuleRestrictions(CatalogItem catalogItem, Slot slot, ISolutionGraph solutionGraph, IProductService productService)
    {
        FilterHelperEt200SpSpHa.CheckNonExModuleCatalogItem(catalogItem, slot, productService, solutionGraph);
        FilterHelperEt200SpSpHa.CheckExPowerModuleCatalogItem(catalogItem, slot, productService, solutionGraph);
        FilterHelperEt200SpSpHa.CheckExModuleCatalogItem(catalogItem, slot, productService, solutionGraph);
    }

    /// <summary>
    /// Compares the article in slot 1 with one fixed Mlfb.
    /// </summary>
    private static bool Has155_6HsIm(Rack rack, ISolutionGraph solutionGraph)
    {
        return rack.GetSlot(1, solutionGraph).PluggedArticle(solutionGraph)?.Mlfb == "6ES7155-6AU00-0DN0";
    }

    /// <summary>
    /// True only for articles in TechnologyModuleCharging when some module in the device's racks is
    /// in both the Interfacemodule and Profibus groups.
    /// </summary>
    private static bool IsTmEccAndIncompatibleWithIm(string mlfb, Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "TechnologyModuleCharging")
               && device.GetArticlesAllPluggedInRacks<Module>(solutionGraph).Any
               (module => productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") && productService.IsMemberOfArticleGroup(module.Mlfb, "Profibus"));
    }

    /// <summary>
    /// First throws if the rack has no slot at position 1. An empty slot 1 gives false, and only
    /// one fixed Mlfb counts as a match.
    /// </summary>
    private static bool CheckForBasicInterfaceModule(Rack rack, ISolutionGraph solutionGraph)
    {
        var module = rack.GetAllSlots(solutionGraph)
            .First(slot => slot.SlotPositionInRack == 1)
            .PluggedModule(solutionGraph);

        if (module == null)
        {
            return false;
        }

        return module.Mlfb == "6ES7155-6AR01-0AN0";
    }

    /// <summary>
    /// Disables the catalog item when any module in the device's racks is in group ImHighSpeed.
    /// </summary>
    private void SetValveTerminalArticleEnabled(Device device, CatalogItem catalogItem, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (PluggedImSupportsValveTerminal(device, solutionGraph, productService))
        {
            return;
        }

        CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.ValveTerminalOnlyForHighFeatureIm");
    }

    /// <summary>
    /// Asks the checker for the plugged multi-field interface module, then wraps the candidate Mlfb
    /// in a one-element article sequence. Any article returned means the candidate is not usable
    /// with that module.
    /// </summary>
    private bool IsIncompatibleWithSelectedMultiFieldProtocol(string catalogItemMlfb, Device device, ISolutionGraph solutionGraph, Et200SpMultiFieldCompatibilityChecker compatibilityChecker)
    {
        var pluggedInterfaceModule = compatibilityChecker.PluggedMultiFieldInterfaceModule(device, solutionGraph);
        var notSupportedProtocolArticles = compatibilityChecker.GetArticlesMultiFieldNotUsableWith(pluggedInterfaceModule, new Article(catalogItemMlfb).Yield<IArticle>());
        return notSupportedProtocolArticles.Any();
    }

    /// <summary>
    /// True only for command items that pass the smart-filter check and whose direct parent has Id
    /// MotorStarter.
    /// </summary>
    private static bool IsMotorstarterSmartFilter(CatalogItem catalogItem)
    {
        if (catalogItem.IsCommand && FilterHelperEt200SpSpHa.CheckCatalogItemsForSmartFilter(catalogItem))
        {
            return Et200SpMs == catalogItem.ParentCatalogItem?.Id;
        }

        return false;
    }

    private static bool PluggedImSupportsValveTerminal(Device device, ISolutionGraph graph, IProductService productService)
    {
        return !device.GetArticlesAllPluggedInRacks<Module>(graph).Any(mod => productService.IsMemberOfArticleGroup(mod.Mlfb, "ImHighSpeed"));
    }

    /// <summary>
    /// Checkt, ob der PowerModule-Slot für ihn zulässige oder benötigene  Ordner enthält. Alle anderen Stämme
    /// werden aus dem Baum entfernt.
    /// </summary>
    /// <param name="catalogItem">CatalogItem</param>
    /// <param name="productService">Produkt-Service.</param>
    /// <returns>true wenn der Eintrag zulässig ist, ansonsten false.</returns>
    private static bool CheckCatalogItemsForPowerSupplySlot(CatalogItem catalogItem, IProductService productService)
    {
        // Accepts the Et200SpPs folder and items whose Id is in group Powermodule. Anything else
        // is disabled and returns false, so GetFilterItems drops it.
        switch (catalogItem.Id)
        {
            case Et200SpPs:
                return true;
        }

        if (productService.IsMemberOfArticleGroup(catalogItem.Id, "Powermodule"))
        {
            return true;
        }

        CatalogFilterHelper.DisableCatalogItem(catalogItem, "CatalogDisabled.ET_200SP.OnlyForCpu");
        return false;
    }

    private static bool IsBaseCarrier(IProductService productService, Accessory accessory)
    {
        // Compares the accessory's BuType article property with the static BaseCarrier value.
        return productService.GetArticlePropertyValue(accessory.Mlfb, "BuType") == BaseCarrier;
    }

    private static bool SupportsBaseCarrier(IProductService productService, CatalogItem catalogItem)
    {
        // Example: a 15 mm module in group Siplus gives false, and any width other than 15 mm
        // gives false as well.
        var has15MmModuleWidth = productService.GetArticlePropertyValue(catalogItem.Mlfb, "Width") == 15.As(Unit.MilliMeter);
        var isSiplus           = productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Siplus");

        return has15MmModuleWidth && !isSiplus;
    }
}
