/*
 * Imports a SimocodeProS device from its AutomationML form into the local solution graph. The
 * top-level elements of the imported device are read as racks, and the target device gets new
 * racks until it has at least that many. Each imported rack is paired by index with one of the
 * device's unplugged racks. Its non-built-in items are taken in position order, and each goes into
 * the first remaining slot whose slot type the article accepts. A slot is taken off a per-rack
 * list once it is used, so no two items share a slot; network interfaces and ports are then built
 * for each placed article.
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
internal class SimocodeProSImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SimocodeProSImportConverter"/> class.
    /// </summary>
    /// <param name="localSolutionGraph">The graph the elements shall be stored in.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The failsafe service.</param>
    /// <param name="accessoryTypeService">The accessory type service.</param>
    /// <param name="deviceFactoryService">The frame and device factory service.</param>
    /// <param name="automationProject">The automation project.</param>
    public SimocodeProSImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
                                              IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService,
                                              IAutomationProject automationProject) : base(localSolutionGraph, productService, failsafeService,
                                                                                           accessoryTypeService, deviceFactoryService,
                                                                                           automationProject, "SimocodeProS")
    {
    }

    /// <summary>
    /// Calls AddRackWithSlots once for each rack that is missing; with 1 existing rack and 3
    /// required it adds 2, and when the device already has enough racks it adds none and removes
    /// none.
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

        // The loop below indexes this list by the imported rack index, so it needs at least as
        // many unplugged racks as there are imported racks.
        List<Rack> tstRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
        if (!tstRacks.Any())
        {
            return;
        }

        for (int i = 0; i < amlRackCount; ++i)
        {
            IEnumerable<IDeviceItem> amlDeviceItems = amlRacks[i].Elements.OfType<IDeviceItem>();
            CreateAndPlugDeviceItems(amlDeviceItems, tstDevice, tstRacks[i]);
        }
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        List<Slot> slots = rack.GetSlots(LocalSolutionGraph).ToList();
        // Read once per rack and handed to GetMatchingMlfb for every item of that rack.
        List<string> availableMlfbs = ProductService.GetArticlesForDeviceType("SimocodeProS").ToList();

        // Sorting by PositionNumber means an item with a lower position claims a contested slot
        // first.
        foreach (IDeviceItem deviceItem in deviceItems.OrderBy(item => item.PositionNumber))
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

            // When no matching catalogue number comes back, the imported number is kept and used
            // for the slot lookup.
            string? firstAvailableMlfb = GetMatchingMlfb(deviceItemArticle.Mlfb, availableMlfbs);

            if (firstAvailableMlfb != null)
            {
                deviceItemArticle.Mlfb = firstAvailableMlfb;
            }

            Slot? slot = GetSlot(slots, deviceItemArticle.Mlfb);
            if (null == slot)
            {
                continue;
            }

            // Removing the slot keeps a later item of the same rack from landing in it again.
            slots.Remove(slot);

            Article currentArticle = CreateArticle(rack, slot.Name, deviceItem, deviceItemArticle.Mlfb);

            IEnumerable<ICommunicationInterface> amlInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

            BuildNetworkInterfacesAndPorts(device, amlInterfaces, currentArticle);
        }
    }

    /// <summary>
    /// Searches the slots in list order and returns the first one whose slot type id is in the
    /// article's slot assignment; it returns null when the assignment is empty or no slot matches.
    /// </summary>
    private Slot? GetSlot(List<Slot> slots, string mlfb)
    {
        List<SlotType> assignment = ProductService.GetSlotAssignment(mlfb).ToList();
        foreach (Slot slot in slots)
        {
            SlotType slotType = ProductService.GetSlotType("SimocodeProS", slot);
            if (assignment.Any(assignment => slotType.SlotId == assignment.SlotId))
            {
                return slot;
            }
        }

        return null;
    }
}
