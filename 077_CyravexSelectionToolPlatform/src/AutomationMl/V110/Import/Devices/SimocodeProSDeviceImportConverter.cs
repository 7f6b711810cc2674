using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

/// <summary>
/// Z.B. <see cref="ProcessorMlfbConstants.SimocodeProSBasicModuleCpu"/>
/// kann beliebigen Rack befüllen, wenn vorne dran ein weiteres Grundmodul angeschlossen ist
/// Shoudn't use reduced logic <see cref="DeviceImportConverterBase"/>
/// </summary>
internal class SimocodeProSDeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="localSolutionGraph"><inheritdoc/> </param>
    /// <param name="productService"><inheritdoc/></param>
    /// <param name="failsafeService"><inheritdoc/></param>
    /// <param name="accessoryTypeService"><inheritdoc/></param>
    /// <param name="deviceFactoryService"><inheritdoc/></param>
    /// <param name="automationProject"><inheritdoc/></param>
    /// <param name="deviceTypeId"><inheritdoc/></param>
    public SimocodeProSDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph,
        productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    private void AddMissingRacks(Device device, int requiredRackCount)
    {
        var currentRackCount = GetRackCount(device);

        for (var i = currentRackCount; i < requiredRackCount; i++)
        {
            DeviceFactory.AddRackWithSlots();
        }
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var aggregations = automationDevice.Elements.ToList();
        // One rack is needed per aggregation element, whatever its content.
        var requiredRackCount = aggregations.Count;

        // Tops up the rack count only; racks beyond the required count are never removed.
        AddMissingRacks(tstDevice, requiredRackCount);

        // Racks are paired with aggregations by index, so the order of the unplugged racks must
        // match the export order.
        var balancedRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();

        if (!balancedRacks.Any())
        {
            // Stops when the device has no unplugged racks, so an empty list is never indexed.
            return;
        }

        // First aggregation -> first Rack etc
        for (var rackPosition = 0; rackPosition < requiredRackCount; rackPosition++)
        {
            var orderedDeviceItems = aggregations[rackPosition].Elements.OfType<IDeviceItem>();

            CreateAndPlugDeviceItems(orderedDeviceItems, tstDevice, balancedRacks[rackPosition]);
        }
    }

    // Create device item for each position element. Skip over the empty rack spaces in TST which has no dedicated element in SimocodePro S
    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // Slots are consumed in the order returned here, one per exported position element.
        var orderedSlots = rack.GetSlots(LocalSolutionGraph).ToArray();
        var slotLength = orderedSlots.Length;

        var slotPosition = 0;

        foreach(var deviceItem in deviceItems)
        {
            var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);

            // Skip over the empty slots in TST. Each slot has a dedicated positionNumber in SimocodePro S
            if (deviceItemArticle == null)
            {
                // An item without an article still takes up a slot, so the items after it stay
                // aligned with the rack positions.
                slotPosition++;
                continue;
            }

            // Example: with 4 slots, a fifth positioned item ends the loop and it and all later
            // items are dropped.
            if (slotPosition >= slotLength)
            {
                // This way more modules would be imported than require a rack slot. We currently do not support this.
                return;
            }
            else 
            {
                var slot = orderedSlots[slotPosition];
                var article = CreateArticle(rack, slot.Name, deviceItem, deviceItemArticle.Mlfb);

                var networkInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
                BuildNetworkInterfacesAndPorts(device, networkInterfaces, article);

                slotPosition++;
            }
        }
    }
}
