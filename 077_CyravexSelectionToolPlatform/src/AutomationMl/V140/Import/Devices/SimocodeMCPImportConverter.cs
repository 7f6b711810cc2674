using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

internal class SimocodeMCPImportConverter : DeviceImportConverterBase
{
    private const string DeviceType = "SimocodeMCP";

    public SimocodeMCPImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, DeviceType)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first unplugged rack is used, and First throws if the device has none; every
        // AML rack fills this same rack.
        var unplugedRack = tstDevice.GetArticlesUnplugged<Rack>(base.LocalSolutionGraph).First();

        // ToList takes a snapshot of the elements before plugging modules into the product model.
        foreach (var rackItem in automationDevice.Elements.ToList())
        {
            var deviceItems = rackItem.Elements.OfType<IDeviceItem>();

            CreateAndPlugDeviceItems(deviceItems, tstDevice, unplugedRack);
        }
    }

    /// <summary>
    /// Ensures that all devices of the AML are put on the correct slots of the TST rack.
    /// </summary>
    /// <param name="deviceItems">Devices from AML.</param>
    /// <param name="device">Device in TST.</param>
    /// <param name="rack">Rack in TST.</param>
    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        var slots = rack.GetSlots(LocalSolutionGraph).ToList();
        // Loaded once per rack and reused for every item in the loop below.
        var allMlfbs = ProductService.GetArticlesForDeviceType(DeviceType).ToList();

        // Items are placed in ascending position order, so when several items compete for one slot
        // type, the lowest position gets the first matching slot.
        foreach (var deviceItem in deviceItems.OrderBy(item => item.PositionNumber))
        {
            // Built-in items are part of the head device and get no article of their own.
            if (deviceItem.BuiltIn)
            {
                continue;
            }

            var deviceItemArticle = deviceItem.GetDeviceItemArticle();

            if (deviceItemArticle == null)
            {
                continue;
            }

            // The article number is replaced by the catalogue article it matches; when nothing
            // matches, the number from the file is kept and used for the slot lookup.
            var mlfb = GetMatchingMlfb(deviceItemArticle.Mlfb, allMlfbs);

            if (mlfb != null)
            {
                deviceItemArticle.Mlfb = mlfb;
            }

            var slot = GetSlot(slots, deviceItemArticle.Mlfb);

            // An item that no slot of this rack accepts is dropped without any error.
            if (slot == null)
            {
                continue;
            }

            slots.Remove(slot);

            var article = CreateArticle(rack, slot.Name, deviceItem, deviceItemArticle.Mlfb);
            var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();

            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, article);
            // Unlike the Pro S and Pro V converters, default accessories are added for every
            // placed module.
            base.DeviceFactory.AddDefaultAccessories(article);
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
        var allowedSlotIds = ProductService.GetSlotAssignment(mlfb).Select(sa => sa.SlotId).ToList();
        // Takes the first slot in rack order whose slot type is allowed. Slots already used by an
        // earlier item were removed from the list by the caller.
        return slots.FirstOrDefault(slot => allowedSlotIds.Contains(SlotId(slot)));
    }

    /// <summary>
    /// Returns the id of the given slot for this device type.
    /// </summary>
    /// <param name="slot">Slot of the rack of the device.</param>
    /// <returns>Id of the slot.</returns>
    private int SlotId(Slot slot)
    {
        return ProductService.GetSlotType(DeviceType, slot).SlotId;
    }
}
