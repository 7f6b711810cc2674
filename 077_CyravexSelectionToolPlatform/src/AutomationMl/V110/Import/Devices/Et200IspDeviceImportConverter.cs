/*
 * Imports a device item tree into the first unplugged rack of the target device, matching each
 * item to an existing rack slot by name. A power supply module with a fixed article number is
 * always plugged into the rack's first slot before the items. Each created module gets network
 * interfaces and ports, an equipment identifier copied from its item, and the default accessories
 * from the device factory.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class Et200IspDeviceImportConverter(
    ISolutionGraph localSolutionGraph,
    IProductService productService,
    IFailsafeService failsafeService,
    IAccessoryTypeService accessoryTypeService,
    IDeviceFactoryService deviceFactoryService,
    IAutomationProject automationProject,
    string deviceTypeId)
    : DeviceImportConverterBase(localSolutionGraph,
        productService,
        failsafeService,
        accessoryTypeService,
        deviceFactoryService,
        automationProject,
        deviceTypeId)
{
    /// <summary>
    /// Plugs the module into the given slot first, then sets its network interfaces and ports from
    /// product data against the same graph.
    /// </summary>
    private void AddDefaultPowerSupply(Slot slot)
    {
        var powerSupply = SolutionFactory.CreateModule("6ES7138-7EA01-0AA0");
        slot.Add(powerSupply, LocalSolutionGraph);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(powerSupply, LocalSolutionGraph, ProductService);
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // The first element of the device is taken as the rack item without a type check. Its
        // device item children are the modules to import.
        var rackItem = automationDevice.Elements.FirstOrDefault();
        if (null == rackItem)
        {
            return;
        }

        var rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph)
            .FirstOrDefault();

        if (null == rack)
        {
            return;
        }

        var deviceItems = rackItem.Elements.OfType<IDeviceItem>();
        CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        var slots = rack.GetSlots(LocalSolutionGraph)
            .ToList();

        // Runs before the loop, whatever the item count. First() requires the rack to have at
        // least one slot.
        AddDefaultPowerSupply(slots.First());

        foreach (var deviceItem in deviceItems)
        {
            var position = deviceItem.PositionNumber;
            var slotName = TstStructureHelper.GetPreZeroFilledSlotName(position);
            var articleInformation = TstStructureHelper.GetDeviceItemArticle(deviceItem);

            if (null == articleInformation)
            {
                continue;
            }

            // Items are skipped if no slot on the rack has the name built from their position,
            // just as items without article data are.
            var tstSlot = slots.FirstOrDefault(s => s.Name == slotName);

            if (null == tstSlot)
            {
                continue;
            }

            var tstModule = CreateArticle(rack,
                tstSlot.Name,
                deviceItem,
                articleInformation.Mlfb);

            // For an interface module, the device item itself is used as its only communication
            // interface, so that item must implement ICommunicationInterface. Other modules take
            // the interfaces found by the helper.
            var interfaces = Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper.IsInterfaceModule(ProductService, tstModule.Mlfb)
                ? ((ICommunicationInterface)deviceItem).Yield()
                : TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

            BuildNetworkInterfacesAndPorts(device, interfaces, tstModule);
            SetEquipmentIdentifierFromDeviceItem(tstModule, deviceItem);

            DeviceFactory.AddDefaultAccessories(tstModule);
        }
    }
}
