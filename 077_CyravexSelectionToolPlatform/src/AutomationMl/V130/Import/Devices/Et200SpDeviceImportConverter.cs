/*
 * Turns one imported automation device into articles on the device's unplugged rack.
 * AddRackWithItems picks one of two paths. The normal path runs CreateAndPlugDeviceItems over the
 * device items of every machine root. The open-controller path first rewrites the head module's
 * PositionNumber, then runs the item loop twice: once for the head module alone and once for its
 * child items, with forOpenController set. For each item, the loop resolves the article, may flag
 * redundancy, and maps bundle MLFBs. It then computes the slot, creates the article, adds a bus
 * adapter or base unit, and builds interfaces. The DP master/slave interface is handled separately
 * by PlugDpDeviceItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Details;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;

/// <summary>
///   Device import converter for the et200sp.
/// </summary>
internal class Et200SpDeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// PositionNumber that an open-controller CPU carries. In open-controller mode, any item at
    /// this position is skipped before an article is created for it.
    /// </summary>
    private const int WrongOpenControllerCpuPosition = 1;

    public Et200SpDeviceImportConverter(
        ISolutionGraph localSolutionGraph, IProductService productService,
        IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject, string deviceTypeId)
        : base(
            localSolutionGraph, productService,
            failsafeService, accessoryTypeService,
            deviceFactoryService, automationProject, deviceTypeId)
    { }

    /// <summary>
    /// Adds one accessory for each bus adapter parsed from the head module. The branch depends on
    /// the IM module's MLFB, not the adapter's, so every adapter takes the same branch. If that
    /// MLFB is in the edition-filtered catalog, the adapter goes through the device factory;
    /// otherwise a plain accessory is created and added to the graph.
    /// </summary>
    private void AddBusAdapterArticle(IDeviceItem headModuleDeviceItem, Article imModule)
    {
        var busAdapters = Et200SpBusAdapterParser.GetBusAdapter(headModuleDeviceItem).ToList();

        if (!busAdapters.Any())
        {
            return;
        }

        foreach (var busAdapter in busAdapters)
        {
            if (ProductService.CheckMlfbExists(imModule.Mlfb, EditionsFilterMode.Use))
            {
                DeviceFactory.AddAccessories(imModule, busAdapter.Mlfb.Yield());
            }
            else
            {
                var accessory = SolutionFactory.CreateAccessory(busAdapter.Mlfb);
                imModule.Add(accessory, LocalSolutionGraph);
            }
        }
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Materialized because it is enumerated again, either for the loop or for the head-module
        // lookup.
        var machineRoots = automationDevice.Elements.ToList();

        // Rack with slots to plug bus units.
        var tstRack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();

        // Without a rack there are no slots to plug into, so nothing is imported.
        if (null == tstRack)
        {
            return;
        }

        // True when the device's TypeIdentifier contains the mapped type value for this device
        // type.
        if (!IsOpenController(automationDevice, tstDevice))
        {
            foreach (var machineRoot in machineRoots)
            {
                var deviceItems = machineRoot.Elements.OfType<IDeviceItem>();

                CreateAndPlugDeviceItems(deviceItems, tstDevice, tstRack);
            }
        }
        else
        {
            // The head module is the first top-level element that is a device item; any other
            // machine roots are ignored on this path.
            var headModuleDeviceItem = machineRoots.OfType<IDeviceItem>().FirstOrDefault();

            if (headModuleDeviceItem == null)
            {
                return;
            }

            // The ET200SP-OpenController CPU is at position 1 instead of 0.
            // This shouldn't be much an issue to deal with.
            headModuleDeviceItem.PositionNumber = headModuleDeviceItem.DeviceItemType == "CPU"
                ? WrongOpenControllerCpuPosition
                : 0;

            // Care about module DeviceItems
            CreateAndPlugDeviceItems(
                headModuleDeviceItem.Yield(), tstDevice, tstRack,
                true);

            // Care about bus adapter DeviceItems, they are childs of the modules
            CreateAndPlugDeviceItems(
                headModuleDeviceItem.Elements.OfType<IDeviceItem>(), tstDevice,
                tstRack, true);
        }
    }

    /// <summary>
    /// Convenience overload for the normal path, with open-controller handling turned off.
    /// </summary>
    private void CreateAndPlugDeviceItems(
        IEnumerable<IDeviceItem> deviceItems, Device device,
        Rack rack)
    {
        CreateAndPlugDeviceItems(deviceItems, device, rack, false);
    }

    /// <summary>
    /// Creates, places and wires one article per resolvable device item. containsCpu is computed
    /// once for the whole list, so a single CPU shifts the slot of every item in that call.
    /// </summary>
    private void CreateAndPlugDeviceItems(
        IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack,
        bool forOpenController)
    {
        // Reused as a list because it is scanned for a CPU, iterated, and indexed by
        // SetRedundancy.
        var list = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();
        var containsCpu = IncludesCpu(list);

        foreach (var deviceItem in list)
        {
            var tstModule = TstStructureHelper.GetDeviceItemArticle(deviceItem);

            if (null == tstModule)
            {
                continue;
            }

            // Runs before the server-module and open-controller skips, so a redundancy module
            // still marks the device even if it gets no article.
            if (IsRedundancyModule(tstModule))
            {
                SetRedundancy(device, deviceItem, list);
            }

            if (Et200SpHelper.IsServerModule(tstModule.Mlfb))
            {
                continue;
            }

            // If the mapping returns a different MLFB (case is ignored), the item is treated as a
            // special bundle. Its MLFB is replaced on the resolved article, and GetInterfaces then
            // yields only the item itself.
            var newMlfb = BundleDefinition.MapTiaPortalToTst(tstModule.Mlfb);
            var isSpecialBundle = !newMlfb.Equals(tstModule.Mlfb, System.StringComparison.InvariantCultureIgnoreCase);

            if (isSpecialBundle)
            {
                tstModule.Mlfb = newMlfb;
            }

            // This check comes after the MLFB mapping, so a skipped item has still been mapped and
            // checked for redundancy.
            if (forOpenController && deviceItem.PositionNumber == WrongOpenControllerCpuPosition)
            {
                continue;
            }

            // Get the correct slot position from the BU´s device item.
            var correctSlotPosition = GetSlotPosition(deviceItem, containsCpu, forOpenController);

            // Create article and slot
            var tstBu = CreateArticle(rack, correctSlotPosition.ToString(), deviceItem, tstModule.Mlfb);

            SetEquipmentIdentifierFromDeviceItem(tstBu, deviceItem);

            // Add Bus adapters for each AutomationMl module
            if (IsHeadModule(deviceItem))
            {
                // CPUs and items typed "HeadModule" receive bus adapters; all other items receive
                // at most one base unit.
                AddBusAdapterArticle(deviceItem, tstBu);
            }
            else
            {
                AddBaseUnitToArticle(tstBu as Module, deviceItem);
            }

            // Create interfaces for module
            var deviceItemInterfaces = GetInterfaces(deviceItem, isSpecialBundle);
            // DP master/slave interfaces are left out here because PlugDpDeviceItem creates them
            // on their own article.
            BuildNetworkInterfacesAndPorts(
                device,
                deviceItemInterfaces.Where(commInterface => commInterface.TypeName != "CM DP Master/Slave"),
                tstBu);

            PlugDpDeviceItem(device, rack, deviceItem, containsCpu, forOpenController);
        }
    }

    /// <summary>
    /// Uses the first child device item with a non-empty TypeIdentifier as the base unit candidate.
    /// The accessory is added only if its MLFB exists in the edition-filtered catalog and belongs
    /// to the "BaseUnit" group.
    /// </summary>
    private void AddBaseUnitToArticle(Module module, IModelBase deviceItem)
    {
        var accessoryDeviceItem = deviceItem.Elements.OfType<IDeviceItem>().FirstOrDefault(
            di => !string.IsNullOrEmpty(di.TypeIdentifier));

        if (accessoryDeviceItem == null)
        {
            return;
        }

        var tstAccessory = TstStructureHelper.GetDeviceItemAccessory(accessoryDeviceItem);

        if (ProductService.CheckMlfbExists(tstAccessory.Mlfb, EditionsFilterMode.Use)
            && ProductService.IsMemberOfArticleGroup(tstAccessory.Mlfb, "BaseUnit"))
        {
            LocalSolutionGraph.AddAccessory(module, tstAccessory);
        }
    }

    /// <summary>
    /// Sets the device's "Redundancy" property to "True". The item's PositionNumber + 1 is used as
    /// an index into the list, so positions are expected to match list order. Example: a redundancy
    /// module at position 2 in a list of 5 inspects index 3.
    /// </summary>
    private static void SetRedundancy(Device device, IDeviceItem deviceItem, IList<IDeviceItem> deviceItemsList)
    {
        device.Properties["Redundancy"] = true.ToString();

        if (deviceItem.PositionNumber + 1 < deviceItemsList.Count)
        {
            var nextDeviceItem = deviceItemsList[deviceItem.PositionNumber + 1];

            // A matching fallback entry gets the redundancy module's TypeIdentifier and BuiltIn
            // set to false. When the loop reaches it, it is therefore no longer empty.
            if (IsRedundancyFallbackModule(nextDeviceItem))
            {
                // Hacky workaround to avoid writing workarounds all over the place
                nextDeviceItem.BuiltIn = false;
                nextDeviceItem.TypeIdentifier = deviceItem.TypeIdentifier;
            }
        }
    }

    /// <summary>
    /// A fallback candidate is an item whose BuiltIn is not false and whose TypeName and
    /// TypeIdentifier are both empty.
    /// </summary>
    private static bool IsRedundancyFallbackModule(IDeviceItem deviceItem)
    {
        return deviceItem.BuiltIn != false
               && string.IsNullOrEmpty(deviceItem.TypeName)
               && string.IsNullOrEmpty(deviceItem.TypeIdentifier);
    }

    private bool IsRedundancyModule(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "Redundant");
    }

    /// <summary>
    /// Lazy sequence. For a normal item it yields every interface the helper finds. For a special
    /// bundle it yields the item itself if it is a communication interface, and nothing otherwise.
    /// </summary>
    private IEnumerable<ICommunicationInterface> GetInterfaces(IDeviceItem deviceItem, bool isSpecialBundle)
    {
        if (!isSpecialBundle)
        {
            foreach (var commInterface in TstStructureHelper.GetDeviceItemInterfaces(deviceItem))
            {
                yield return commInterface;
            }
        }
        else
        {
            if (deviceItem is ICommunicationInterface commInterface)
            {
                yield return commInterface;
            }
        }
    }

    /// <summary>
    ///   The Device Item´s PositionNumber not always represents the core SlotPosition of the communication interface.
    ///   In this case, the ExpectedPosition can not be represented via InterfaeIndexOffset.
    ///   To correctly determine the Slot, the Device Item must not be added as communication interface, but as slot, with
    ///   this information this method can calculate the correct slot position.
    /// </summary>
    private static int GetSlotPosition(IDeviceItem deviceItem, bool containsCpu, bool forOpenController)
    {
        // DP master/slave items always go to slot 1. PlugDpDeviceItem selects items by this type
        // name, so its slot is always 1 whatever flags it passes.
        if (deviceItem.TypeName == "CM DP Master/Slave")
        {
            return 1;
        }

        // Examples: with a CPU, position 3 becomes 2. In open-controller mode, position 1001
        // becomes 1000, then 0. The head module, forced to 0, becomes -1 and is clamped to 0.
        // Without a CPU or open controller, the position is unchanged.
        var correctPosition = Convert.ToInt32(deviceItem.PositionNumber);

        // 1.Wenn CPU -> PositionNumber-1
        // 2.Wenn nämlich Powermoduleim direkten Bündel ist, gibts der die Position 0
        // und für alle anderen steckmodule sind positionen (CPU auf position 0)
        // sind alle positionen -1 -> und powerModul ist bei kein bündel -1 also stimmt einfach positionierung-1
        correctPosition = containsCpu || forOpenController ? correctPosition - 1 : correctPosition;

        // ET200SP-OpenController rack addressing
        if (forOpenController && correctPosition >= 1000)
        {
            correctPosition -= 1000;
        }

        // Just to be sure
        if (correctPosition < 0)
        {
            correctPosition = 0;
        }

        return correctPosition;
    }

    /// <summary>
    /// True if any item in the list is a CPU, which triggers the one-slot shift in GetSlotPosition.
    /// </summary>
    private static bool IncludesCpu(IEnumerable<IDeviceItem> deviceItems)
    {
        return deviceItems.Any(IsCpuDeviceItem);
    }

    /// <summary>
    /// Head modules are CPUs or items whose DeviceItemType is "HeadModule"; these get bus adapters
    /// instead of base units.
    /// </summary>
    private static bool IsHeadModule(IDeviceItem deviceItem)
    {
        var isCpu = IsCpuDeviceItem(deviceItem);
        var mayBeIm = IsImDeviceItem(deviceItem);

        return isCpu || mayBeIm;
    }

    private static bool IsImDeviceItem(IDeviceItem deviceItem)
    {
        if (string.IsNullOrEmpty(deviceItem.DeviceItemType))
        {
            return false;
        }

        return deviceItem.DeviceItemType == "HeadModule";
    }

    private bool IsOpenController(IDevice automationDevice, Device tstDevice)
    {
        // Takes the last mapping entry whose key equals the device type id. Last throws
        // InvalidOperationException if no entry matches.
        var mappingResult = AutomationMlMappings.DeviceTypes.Last(type => type.Key == tstDevice.DeviceTypeId).Value;

        return automationDevice.TypeIdentifier.Contains(mappingResult);
    }

    /// <summary>
    /// Runs for CPU items, or for every item in open-controller mode. It creates an article for the
    /// item's first "CM DP Master/Slave" interface and builds that article's interfaces. It returns
    /// early if there is no such interface or no article can be resolved for it.
    /// </summary>
    private void PlugDpDeviceItem(Device device, Rack rack, IDeviceItem deviceItem, bool containsCpu, bool isOpenController)
    {
        if (!isOpenController && !IsCpuDeviceItem(deviceItem))
        {
            return;
        }

        var dpDeviceItem = deviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault(
            p => p.TypeName == "CM DP Master/Slave");

        if (dpDeviceItem == null)
        {
            return;
        }

        var tstDpModule = TstStructureHelper.GetDeviceItemArticle(dpDeviceItem);

        if (null == tstDpModule)
        {
            return;
        }

        // Get the correct slot position from the BU´s device item.
        var correctSlotPosition = GetSlotPosition(dpDeviceItem, containsCpu, false);

        var article = CreateArticle(rack, correctSlotPosition.ToString(), dpDeviceItem, tstDpModule.Mlfb);

        var deviceItemInterfaces = TstStructureHelper.GetDeviceItemInterfaces(dpDeviceItem);
        BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, article);
    }
}
