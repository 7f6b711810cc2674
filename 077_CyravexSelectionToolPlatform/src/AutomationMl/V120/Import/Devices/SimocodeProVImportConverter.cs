/*
 * Imports a SimocodeProV device by pairing imported racks with the device's racks by index, as the
 * other rack-based converters do, and plugging each non-built-in item into a slot. The slot comes
 * first from the item's imported position number, which is mapped differently on a PROFINET rack,
 * one marked by its type identifier. If that slot's type does not fit the article, the first empty
 * slot of a fitting type is used. Slots stay in the list, and GetSlot checks whether a slot is
 * occupied through HasModule in the graph.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices;
/// <inheritdoc cref="DeviceImportConverterBase" />
internal class SimocodeProVImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// An imported rack with this type identifier switches PreferredSlot to its PN mapping of
    /// position numbers.
    /// </summary>
    private const string RackIdentifierPn = "System:Rack.SimocodeProPN";

    /// <summary>
    /// Initializes a new instance of the <see cref="SimocodeProVImportConverter"/> class.
    /// </summary>
    /// <param name="localSolutionGraph">The graph the elements shall be stored in.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The failsafe service.</param>
    /// <param name="accessoryTypeService">The accessory type service.</param>
    /// <param name="deviceFactoryService">The frame and device factory service.</param>
    /// <param name="automationProject">The automation project.</param>
    public SimocodeProVImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
                                              IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService,
                                              IAutomationProject automationProject) : base(localSolutionGraph, productService, failsafeService,
                                                                                           accessoryTypeService, deviceFactoryService,
                                                                                           automationProject, "SimocodeProV")
    {
    }

    /// <summary>
    /// Adds one rack for each rack missing below the required count; it never removes racks.
    /// </summary>
    private void AddMissingRacks(Device device, int requiredRackCount)
    {
        int currentRackCount = GetRackCount(device);
        for (int i = currentRackCount; i < requiredRackCount; i++)
        {
            DeviceFactory.AddRackWithSlots();
        }
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        List<IModelBase> amlRacks = automationDevice.Elements.ToList();
        int amlRackCount = amlRacks.Count;
        AddMissingRacks(tstDevice, amlRackCount);

        List<Rack> tstRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
        if (!tstRacks.Any())
        {
            return;
        }

        for (int i = 0; i < amlRackCount; ++i)
        {
            IEnumerable<IDeviceItem> amlDeviceItems = amlRacks[i].Elements.OfType<IDeviceItem>();
            // The cast needs every top-level element to be an IDeviceItem, or it throws.
            bool isPnRack = ((IDeviceItem)amlRacks[i]).TypeIdentifier == RackIdentifierPn;
            CreateAndPlugDeviceItems(amlDeviceItems, tstDevice, tstRacks[i], isPnRack);
        }
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack, bool isPnRack)
    {
        List<Slot> slots = rack.GetSlots(LocalSolutionGraph).ToList();
        List<string> availableMlfbs = ProductService.GetArticlesForDeviceType("SimocodeProV").ToList();
        // Items are handled in their imported order, and that order decides who gets a shared
        // fallback slot.
        foreach (IDeviceItem deviceItem in deviceItems)
        {
            if (deviceItem.BuiltIn)
            {
                continue;
            }

            Article? deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
            if (null == deviceItemArticle)
            {
                continue;
            }

            string? firstAvailableMlfb = GetMatchingMlfb(deviceItemArticle.Mlfb, availableMlfbs);

            if (firstAvailableMlfb != null)
            {
                deviceItemArticle.Mlfb = firstAvailableMlfb;
            }

            // The slot list is not shrunk, so GetSlot must test occupancy itself.
            Slot? slot = GetSlot(slots, deviceItemArticle.Mlfb, deviceItem.PositionNumber, isPnRack);
            if (null == slot)
            {
                continue;
            }

            Article currentArticle = CreateArticle(rack, slot.Name, deviceItem, deviceItemArticle.Mlfb);

            IEnumerable<ICommunicationInterface> amlInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

            BuildNetworkInterfacesAndPorts(device, amlInterfaces, currentArticle);
        }
    }

    /// <summary>
    /// Tries the slot implied by the imported position first; otherwise it takes the first empty slot
    /// whose type is accepted by the article's slot assignment.
    /// </summary>
    private Slot? GetSlot(List<Slot> slots, string mlfb, int amlPositionNumber, bool isPnRack)
    {
        List<SlotType> assignment = ProductService.GetSlotAssignment(mlfb).ToList();

        // A preferred slot whose type fits is returned here on the type match alone, without
        // checking HasModule.
        Slot? preferredSlot = PreferredSlot(slots, amlPositionNumber, isPnRack);
        if (null != preferredSlot)
        {
            SlotType preferredSlotType = ProductService.GetSlotType("SimocodeProV", preferredSlot);
            if (assignment.Any(assignment => preferredSlotType.SlotId == assignment.SlotId))
            {
                return preferredSlot;
            }
        }

        // The fallback takes the first slot that is both empty and of a fitting type.
        foreach (Slot slot in slots)
        {
            SlotType slotType = ProductService.GetSlotType("SimocodeProV", slot);
            if (!slot.HasModule(LocalSolutionGraph) && assignment.Any(assignment => slotType.SlotId == assignment.SlotId))
            {
                return slot;
            }
        }

        // As a last resort an empty preferred slot is returned even though its type did not fit;
        // otherwise the result is null.
        return null == preferredSlot || preferredSlot.HasModule(LocalSolutionGraph) ? null : preferredSlot;
    }

    /// <summary>
    /// Maps an imported position number to a slot index. Position 101 always maps to the first
    /// slot, and with an empty list that access throws. On a PN rack, position 10 maps to the last
    /// slot, and any other position is used directly as the index. On other racks, positions above
    /// 4 are shifted down by 3, so 5 becomes index 2 and 6 becomes index 3. With 3 slots, position
    /// 6 gives index 3, which is out of range, so the result is null.
    /// </summary>
    private Slot? PreferredSlot(List<Slot> slots, int slotNumber, bool isPnRack)
    {
        if (slotNumber == 101)
        {
            return slots[0];
        }

        if (isPnRack)
        {
            if (slotNumber == 10)
            {
                return slots[slots.Count - 1];
            }

            return slots.Count > slotNumber ? slots[slotNumber] : null;
        }

        int slotIndex = slotNumber > 4 ? slotNumber - 3 : slotNumber;
        return slots.Count > slotIndex ? slots[slotIndex] : null;
    }
}
