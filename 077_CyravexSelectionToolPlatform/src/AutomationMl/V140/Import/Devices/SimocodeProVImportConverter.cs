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

internal class SimocodeProVImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// AML rack type marking the PN rack variant, which uses a different mapping from position to
    /// slot.
    /// </summary>
    private const string RackIdentifierPn = "System:Rack.SimocodeProPN";
    
    public SimocodeProVImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, "SimocodeProV")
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
        
        AddMissingRacks(tstDevice, rackCount);
        
        var unplugedRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
        
        if (!unplugedRacks.Any())
        {
            return;
        }
        
        // Racks are paired by index, so the AML rack order and the product rack order must agree.
        for (var i = 0; i < rackCount; i++)
        {
            var deviceItems = racks[i].Elements.OfType<IDeviceItem>();
            // The cast assumes every rack element is an IDeviceItem and throws otherwise.
            var isPnRack = ((IDeviceItem)racks[i]).TypeIdentifier == RackIdentifierPn;
            
            CreateAndPlugDeviceItems(deviceItems, tstDevice, unplugedRacks[i], isPnRack);
        }
    }

    /// <summary>
    /// Ensures that all Devices of the AML are put on the correct slots of the TST rack.
    /// </summary>
    /// <param name="deviceItems">Devices from AML.</param>
    /// <param name="device">Device in TST.</param>
    /// <param name="rack">Rack in TST.</param>
    private void CreateAndPlugDeviceItems(System.Collections.Generic.IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack, bool isPnRack)
    {
        var slots = rack.GetSlots(LocalSolutionGraph).ToList();
        var allMlfbs = ProductService.GetArticlesForDeviceType("SimocodeProV").ToList();

        // Unlike Pro S, the items are not sorted, because each item's AML position number chooses
        // its preferred slot.
        foreach (var deviceItem in deviceItems)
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
            
            // Workaround for wrong name in the aml file.
            var mlfb = GetMatchingMlfb(deviceItemArticle.Mlfb, allMlfbs);

            if (mlfb != null)
            {
                deviceItemArticle.Mlfb = mlfb;
            }

            var slot = GetSlot(slots, deviceItemArticle.Mlfb, deviceItem.PositionNumber, isPnRack);
            
            if (slot == null)
            {
                continue;
            }

            var article = CreateArticle(rack, slot.Name, deviceItem, deviceItemArticle.Mlfb);
            var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();

            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, article);
        }
    }

    /// <summary>
    /// Gets the slot at the specified position for the given MLFB.
    /// </summary>
    /// <param name="slots">Slots of the rack of the device.</param>
    /// <param name="mlfb">Mlfb of the device to get the slot for.</param>
    /// <param name="amlPositionNumber">Number of the position.</param>
    /// <param name="isPnRack">The value indicates if the used rack is a PN rack.</param>
    /// <returns>
    /// Slot in the TST structure at which a device with the given mlfb can be put,
    /// or null if no matching slot was found.
    /// </returns>
    private Slot? GetSlot(List<Slot> slots, string mlfb, int amlPositionNumber, bool isPnRack)
    {
        var assignments = ProductService.GetSlotAssignment(mlfb).ToList();

        // The slot that matches the AML position is tried first; if its type does not fit, the
        // first compatible slot in rack order is used.
        var preferredSlot = PreferredSlot(slots, amlPositionNumber, isPnRack);
        
        // Check if the preferred Slot may be used for the Device
        if (preferredSlot != null)
        {
            var slotType = ProductService.GetSlotType("SimocodeProV", preferredSlot);
            
            if (assignments.Any(assignment => slotType.SlotId == assignment.SlotId))
            {
                return preferredSlot;
            }
        }

        // Search for a free slot where the device may be used
        foreach (var slot in slots)
        {
            var slotType = ProductService.GetSlotType("SimocodeProV", slot);
            
            if (!slot.HasModule(LocalSolutionGraph) && assignments.Any(assignment => slotType.SlotId == assignment.SlotId))
            {
                return slot;
            }
        }
        
        // Reached only when no free slot is compatible. The preferred slot is then returned
        // unchecked if it is empty; without a preferred slot the result is null.
        return null == preferredSlot || preferredSlot.HasModule(LocalSolutionGraph) 
            ? null 
            : preferredSlot;
    }

    /// <summary>
    /// Gets the preferred slot for the given slot number.
    /// </summary>
    /// <param name="slots">Slots of the rack of the device.</param>
    /// <param name="slotNumber">Slot number of imported device</param>
    /// <param name="isPnRack">The value indicates if the used rack is a PN rack.</param>
    /// <returns>Best slot for device depending on slot number</returns>
    private Slot? PreferredSlot(List<Slot> slots, int slotNumber, bool isPnRack)
    {
        // PositionNumber 101 is the head module. It can only be on slot 1 on a device with at least
        // one rack.
        if (slotNumber == 101)
        {
            // Throws if the rack has no slots.
            return slots[0];
        }

        // PositionNumbers from 0 to 4 are on the left side of the 10 slot ProVCon rack module.
        if (isPnRack)
        {
            // On the PN rack, position 10 maps to the last slot whatever the slot count.
            if (slotNumber == 10)
            {
                return slots.Last();
            }
            
            // On the PN rack, the position is used directly as the index; a position at or beyond
            // the slot count gives null.
            return slots.Count <= slotNumber 
                ? null 
                : slots[slotNumber];
        }
        
        // On other racks, positions above 4 are shifted down by 3, so position 5 goes to index 2
        // and position 8 to index 5, while 0 to 4 keep their own index.
        if (slotNumber > 4)
        {
            slotNumber -= 3;
        }

        return slots.Count <= slotNumber 
            ? null
            : slots[slotNumber];
    }
}
