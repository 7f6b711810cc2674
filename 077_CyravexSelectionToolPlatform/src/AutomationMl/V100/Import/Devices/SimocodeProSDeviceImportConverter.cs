/*
 * Converts a device with one or more bays into selection-tool racks, one rack per bay element of
 * the automation device. AddRackWithItems first tops up the device's rack count through the device
 * factory. It then pairs bay i with the i-th unplugged rack and lets CreateAndPlugDeviceItems
 * place that bay's items into the rack's slots in order.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices;

internal class SimocodeProSDeviceImportConverter : DeviceImportConverterBase
{
    public SimocodeProSDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    private void AddMissingRacks(Device device, int requiredRackCount)
    {
        // Counting starts from the racks already present, so they are reused and only the
        // shortfall is added; surplus racks are left in place.
        for (var i = GetRackCount(device); i < requiredRackCount; i++)
        {
            DeviceFactory.AddRackWithSlots();
        }
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var deviceBayItems = automationDevice.Elements.ToList();
        var deviceBayItemsCount = deviceBayItems.Count;

        AddMissingRacks(tstDevice, deviceBayItemsCount);
        var racks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();

        if (!racks.Any())
        {
            return;
        }

        // Bays and racks are paired by index, so the order returned by GetArticlesUnplugged
        // decides which bay fills which rack.
        for (var rackIndex = 0; rackIndex < deviceBayItemsCount; rackIndex++)
        {
            var deviceItems = deviceBayItems[rackIndex].Elements.OfType<IDeviceItem>();
            CreateAndPlugDeviceItems(deviceItems, tstDevice, racks[rackIndex]);
        }
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        var slots = rack.GetSlots(LocalSolutionGraph, false).ToArray();
        var slotsCount = slots.Length;

        var slotIndex = 0;

        foreach (var deviceItem in deviceItems)
        {
            var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);

            if (article is null)
            {
                // Items without an article still use up a slot, which keeps later items in
                // position: for items A, empty, B and slots S1 to S3, A goes to S1 and B to S3.
                slotIndex++;
                continue;
            }

            if (slotIndex >= slotsCount)
            {
                // Once the slots run out, this item and every remaining item are dropped.
                return;
            }

            var slot = slots[slotIndex];
            var rackArticle = CreateArticle(rack, slot.Name, deviceItem, article.Mlfb);

            var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, rackArticle);

            slotIndex++;
        }
    }
}
