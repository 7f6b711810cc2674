using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

internal class SimocodeProSImportConverter : DeviceImportConverterBase
{
    public SimocodeProSImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, "SimocodeProS")
    {
    }

    /// <summary>
    /// Add missing racks to the Device to match the required rackCount.
    /// Device must be plugged in before calling this method.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="requiredRackCount">The amount of required racks.</param>
    private void AddMissingRacks(Device device, int requiredRackCount)
    {
        // Racks that already exist are counted, so only the missing difference is added; with 2
        // racks and 3 required, one rack is added.
        var rackCount = GetRackCount(device);

        // Add Racks with Slots if theres not enough space for the modules
        for (var i = rackCount; i < requiredRackCount; i++)
        {
            DeviceFactory.AddRackWithSlots();
        }
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var racks = automationDevice.Elements.ToList();
        var rackCount = racks.Count();
        
        // Racks must exist before the unplugged-rack query, so that AML rack i can be paired with
        // product rack i.
        AddMissingRacks(tstDevice, rackCount);
        
        var unplugedRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
        
        // If there is no unplugged rack, nothing is plugged and the import of modules stops.
        if (!unplugedRacks.Any())
        {
            return;
        }
        
        // The loop assumes the number of unplugged racks is at least the number of AML racks;
        // otherwise the index runs out of range.
        for (var i = 0; i < rackCount; i++)
        {
            var deviceItems = racks[i].Elements.OfType<IDeviceItem>();

            CreateAndPlugDeviceItems(deviceItems, tstDevice, unplugedRacks[i]);
        }
    }

    /// <summary>
    /// Ensures that all devices of the AML are put on the correct slots of the TST rack.
    /// </summary>
    /// <param name="deviceItems">Devices from AML.</param>
    /// <param name="device">Device in TST.</param>
    /// <param name="rack">Rack in TST.</param>
    private void CreateAndPlugDeviceItems(System.Collections.Generic.IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        var slots = rack.GetSlots(LocalSolutionGraph).ToList();
        var allMlfbs = ProductService.GetArticlesForDeviceType("SimocodeProS").ToList();

        // The positions of slots of the TST Rack are fixed by the ParameterSetName. The others slots are not changeable by the user.
        // If we fill the slots from left to right, positions of the AutomationML devices can be ignored.
        foreach (var deviceItem in deviceItems.OrderBy(item => item.PositionNumber))
        {
            if (deviceItem.BuiltIn)
            {
                continue;
            }

            var deviceItemArticle = deviceItem.GetDeviceItemArticle();

            if (deviceItemArticle == null)
            {
                continue;
            }

            // workaround for wrong name in the aml file
            var mlfb = GetMatchingMlfb(deviceItemArticle.Mlfb, allMlfbs);

            if (mlfb != null)
            {
                deviceItemArticle.Mlfb = mlfb;
            }

            var slot = GetSlot(slots, deviceItemArticle.Mlfb);

            // A module whose number has no slot assignment on this rack is skipped.
            if (slot == null)
            {
                continue;
            }

            var article = CreateArticle(rack, slot.Name, deviceItem, deviceItemArticle.Mlfb);
            slots.Remove(slot);
            var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();

            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, article);
        }
    }

    /// <summary>
    /// Gets the slot at the specified position for the given MLFB.
    /// </summary>
    /// <param name="slots">Slots of the rack of the device.</param>
    /// <param name="mlfb">Mlfb of the device to get the slot for.</param>
    /// <returns>
    /// Slot in the TST structure at which a device with the given mlfb can be put,
    /// or null.
    /// </returns>
    private Slot? GetSlot(List<Slot> slots, string mlfb)
    {
        // A module may have several allowed slot ids; any one of them is enough.
        var assignments = ProductService.GetSlotAssignment(mlfb).ToList();

        // Seat the module in the first slot that it supports
        foreach (var slot in slots)
        {
            // The slot type is looked up for each slot, so the order of the rack's slots decides
            // the result.
            var slotType = ProductService.GetSlotType("SimocodeProS", slot);

            if (assignments.Any(assignment => slotType.SlotId == assignment.SlotId))
            {
                return slot;
            }
        }

        return null;
    }
}
