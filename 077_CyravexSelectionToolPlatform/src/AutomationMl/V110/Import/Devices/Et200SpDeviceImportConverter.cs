/*
 * Rebuilds the modules of one imported AutomationML device inside a Device by creating and
 * plugging an article per device item into the device's unplugged Rack. AddRackWithItems takes one
 * of two paths. For an ordinary device, every rack element's device items go through
 * CreateAndPlugDeviceItems. For an open controller, the head item and then its own child items are
 * processed in open-controller mode with shifted slot numbers. Per item the converter flags
 * redundancy, skips server modules, maps special bundle Mlfbs, derives the slot, and creates the
 * article with its equipment identifier. It then adds bus adapter accessories to head modules and
 * builds network interfaces, leaving the "CM DP Master/Slave" interface to PlugDpDeviceItem, which
 * plugs it as its own article in slot 1.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Collections;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Details;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using System;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class Et200SpDeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Position number skipped in open-controller mode; AddRackWithItems gives a CPU head item this
    /// number, so the head itself gets no article there.
    /// </summary>
    private const int WrongOpenControllerCpuPosition = 1;

    public Et200SpDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject, string deviceTypeId) :
        base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    /// <summary>
    /// Each parsed bus adapter is added through the device factory when the module's own Mlfb is
    /// known to the product service. Otherwise it is created as a plain accessory and added to the
    /// module in the graph. No adapters means no change.
    /// </summary>
    private void AddBusAdapterArticle(IDeviceItem headModuleDeviceItem, Article imModule)
    {
        var busAdapter = Et200SpBusAdapterParser.GetBusAdapter(headModuleDeviceItem).ToList();
        if (!busAdapter.Any())
        {
            return;
        }

        foreach (var accessory in busAdapter)
        {
            if (ProductService.CheckMlfbExists(imModule.Mlfb))
            {
                DeviceFactory.AddAccessories(imModule, accessory.Mlfb.Yield());
            }
            else
            {
                var busAdapterAccessory = SolutionFactory.CreateAccessory(accessory.Mlfb);
                imModule.Add(busAdapterAccessory, LocalSolutionGraph);
            }
        }
    }

    /// <summary>
    /// open controller has its io system ET 200SP in hand (sub device item container)
    /// </summary>
    /// <param name="automationDevice"></param>
    /// <param name="tstDevice"></param>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var rackItems = automationDevice.Elements.ToList();

        var rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();

        if (null == rack)
        {
            return;
        }
        // Ordinary device: each rack element is processed separately, so the CPU flag is computed
        // per element.
        if (!IsOpenController(automationDevice, tstDevice))
        {
            foreach (var rackItem in rackItems)
            {
                var deviceItems = rackItem.Elements.OfType<IDeviceItem>();
                CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
            }

            return;
        } 
        
        // Open controller: the first device item among the elements is the head, and its child
        // items are the modules.
        var headDeviceItem = rackItems.OfType<IDeviceItem>().FirstOrDefault();
        if (null == headDeviceItem)
        {
            return;
        }

        // A CPU head gets position 1, which makes the next call skip it; a non-CPU head gets 0,
        // which GetSlotPosition turns into slot 0.
        headDeviceItem.PositionNumber = headDeviceItem.DeviceItemType == "CPU" ? 1 : 0;
        CreateAndPlugDeviceItems(headDeviceItem.Yield(), tstDevice, rack, true);
        
        var deviceItemsOfModule = headDeviceItem.Elements.OfType<IDeviceItem>();
        CreateAndPlugDeviceItems(deviceItemsOfModule, tstDevice, rack, true);
        
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        CreateAndPlugDeviceItems(deviceItems, device, rack, false);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack, bool forOpenController)
    {
        // Materialised once so the CPU check, the redundancy lookup by index and the loop all see
        // the same list.
        var sortedItems = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();
        var containsCpu = IncludesCpu(sortedItems);

        foreach (var deviceItem in sortedItems)
        {
            var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
            if (null == deviceItemArticle)
            {
                continue;
            }

            // Redundancy is checked before the server-module skip, so a redundant module still
            // marks the device even when it is then skipped.
            if (IsRedundancyModule(deviceItemArticle))
            {
                SetRedundancy(device, deviceItem, sortedItems);
            }

            if(Et200SpHelper.IsServerModule(deviceItemArticle.Mlfb))
            {
                continue;
            }
            
            // When the mapping returns a different Mlfb, ignoring case, the item counts as a
            // special bundle: its Mlfb is replaced, and GetInterfaces then yields only the item
            // itself as interface.
            var mappedMlfb = BundleDefinition.MapTiaPortalToTst(deviceItemArticle.Mlfb);
            var isSpecialBundle = !mappedMlfb.Equals(deviceItemArticle.Mlfb, StringComparison.InvariantCultureIgnoreCase);
            if(isSpecialBundle)
            {
                deviceItemArticle.Mlfb = mappedMlfb;
            }

            // This skip comes after redundancy and bundle mapping, so both still run for the
            // skipped item.
            if (forOpenController && deviceItem.PositionNumber == WrongOpenControllerCpuPosition)
            {
                continue;
            }
                
            var slotPosition = GetSlotPosition(deviceItem, containsCpu, forOpenController);

            var article = CreateArticle(rack, slotPosition.ToString(), deviceItem, deviceItemArticle.Mlfb);
            SetEquipmentIdentifierFromDeviceItem(article, deviceItem);
            
            if (IsHeadModule(deviceItem))
            {
                AddBusAdapterArticle(deviceItem, article);
            }

            var comIfs = GetInterfaces(deviceItem, isSpecialBundle);
            // "CM DP Master/Slave" interfaces are excluded here because PlugDpDeviceItem plugs
            // them as their own article.
            BuildNetworkInterfacesAndPorts(device, comIfs.Where(commInterface => commInterface.TypeName != "CM DP Master/Slave"), article);

            PlugDpDeviceItem(device, rack, deviceItem, containsCpu, forOpenController);
        }
    }

    /// <summary>
    /// Marks the whole device as redundant, then looks at the list entry at index PositionNumber +
    /// 1. If that entry is built in and has no type name or type identifier, it becomes a
    /// non-built-in item carrying the redundant module's type identifier. The bounds check keeps
    /// the index within the list.
    /// </summary>
    private static void SetRedundancy(Device device, IDeviceItem deviceItem, IList<IDeviceItem> deviceItemsList)
    {
        device.Properties["Redundancy"] = "True";
        if (deviceItem.PositionNumber + 1 < deviceItemsList.Count)
        {
            var redundancyFallBackModule = deviceItemsList[deviceItem.PositionNumber + 1];
            if (IsRedundancyFallbackModule(redundancyFallBackModule))
            {
                redundancyFallBackModule.BuiltIn = false;
                redundancyFallBackModule.TypeIdentifier = deviceItem.TypeIdentifier;
            }
        }
    }
    
    #region helper methods

    private static bool IsRedundancyFallbackModule(IDeviceItem deviceItem)
        => deviceItem.BuiltIn && string.IsNullOrEmpty(deviceItem.TypeName) && string.IsNullOrEmpty(deviceItem.TypeIdentifier);

    private bool IsRedundancyModule(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Redundant");

    /// <summary>
    /// Lazy iterator: a normal item yields its interfaces from TstStructureHelper, a special bundle
    /// yields itself only if it is a communication interface, and otherwise nothing.
    /// </summary>
    private IEnumerable<ICommunicationInterface> GetInterfaces(IDeviceItem deviceItem, bool isSpecialBundle)
    {
        if (!isSpecialBundle)
        {
            foreach (var comInterface in TstStructureHelper.GetDeviceItemInterfaces(deviceItem))
            {
                yield return comInterface;
            }
        }
        else if (deviceItem is ICommunicationInterface communicationInterface)
        {
            yield return communicationInterface;
        }
    }

    /// <summary>
    /// DP master/slave interfaces always take slot 1. Otherwise the position drops by one when
    /// there is a CPU or in open-controller mode. In open-controller mode it drops a further 1000
    /// when still 1000 or more, and it is clamped to zero. Open controller: position 1003 gives
    /// 1002 then 2; position 0 gives -1 then 0.
    /// </summary>
    private static int GetSlotPosition(IDeviceItem deviceItem, bool containsCpu, bool forOpenController)
    {
        if (deviceItem.TypeName == "CM DP Master/Slave")
        {
            return 1;
        }

        var slotPosition = Convert.ToInt32(deviceItem.PositionNumber);
        slotPosition = containsCpu | forOpenController ? slotPosition - 1 : slotPosition;
        
        if (forOpenController && slotPosition >= 1000)
        { //we moved all modules to front, so we start with pos 0
            slotPosition -= 1000;
        }
        
        if (slotPosition < 0)
        {
            slotPosition = 0;
        }

        return slotPosition;
    }
    
    private static bool IncludesCpu(IEnumerable<IDeviceItem> deviceItems) => deviceItems.Any(IsCpuDeviceItem);

    /// <summary>
    /// Head modules are CPUs or items of type "HeadModule"; only these receive bus adapter
    /// accessories.
    /// </summary>
    private static bool IsHeadModule(IDeviceItem deviceItem)
    {
        var hasCpu = IsCpuDeviceItem(deviceItem);
        var hasImHeadModule = IsImDeviceItem(deviceItem);

        return hasCpu || hasImHeadModule;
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
        // Uses the last mapping entry whose key equals the device type id and tests whether the
        // imported type identifier contains its value; Last throws InvalidOperationException when
        // no entry has that key.
        return automationDevice.TypeIdentifier.Contains(AutomationMlMappings.DeviceTypes.Last(type => type.Key == tstDevice.DeviceTypeId)
            .Value);
    }
    
    private void PlugDpDeviceItem(Device device, Rack rack, IDeviceItem deviceItem, bool containsCpu, bool isOpenController)
    {
        // In open-controller mode every item is checked for a DP interface, not only CPUs.
        if (!isOpenController && !IsCpuDeviceItem(deviceItem))
        {
            return;
        }

        var dpDeviceItem = deviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault(p => p.TypeName == "CM DP Master/Slave");
        if (null == dpDeviceItem)
        {
            return;
        }

        var dpArticle = TstStructureHelper.GetDeviceItemArticle(dpDeviceItem);
        if (null == dpArticle)
        {
            return;
        }
        // Open-controller mode is not passed here, but the "CM DP Master/Slave" type name already
        // fixes the slot at 1.
        var dpSlotPosition = GetSlotPosition(dpDeviceItem, containsCpu, false);
        var article = CreateArticle(rack, dpSlotPosition.ToString(), dpDeviceItem, dpArticle.Mlfb);
        var comIfs = TstStructureHelper.GetDeviceItemInterfaces(dpDeviceItem);
        BuildNetworkInterfacesAndPorts(device, comIfs, article);
    }
    #endregion
}
