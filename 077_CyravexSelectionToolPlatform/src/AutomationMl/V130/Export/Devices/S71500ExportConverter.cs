/*
 * Builds the export device items for a controller device as overrides of the base export
 * converter. When the calculator reports high availability and redundancy, the device's type
 * identifier gets "/HR" appended. Each unplugged rack becomes a rack item with its modules. In the
 * redundant case, the calculator picks an original rack and a redundant rack: the redundant rack
 * and every nested item become built-in with type identifiers cleared, while the original rack
 * gets "/HR" as its firmware version. Unplugged accessories are appended after all racks.
 */
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class S71500ExportConverter : ExportConverterBase
{
    /// <summary>
    /// Created once per converter and consulted both in CreateDevice and in GetRackDeviceItems, so
    /// the device's "/HR" suffix and the rack handling come from the same checks.
    /// </summary>
    private readonly HighAvailabilityAndRedundancyCalculator _calculator;

    /// <summary>
    /// Matched as a substring of module item type names, so any type name containing it triggers
    /// the fixed position, not only an exact match.
    /// </summary>
    private const string PmModule = "PM1507";

    public S71500ExportConverter(ISolutionGraph solutionGraph, IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService, ExportState state) : base(solutionGraph, productService, equipmentIdentifierService,
        state)
    {
        _calculator = new HighAvailabilityAndRedundancyCalculator();
    }

    protected override bool StoreChannelsInContainerObject => true;

    public override IDevice CreateDevice(Device device)
    {
        var deviceItem = base.CreateDevice(device);

        if (_calculator.IsHighlyAvailableAndRedundant(device))
        {
            deviceItem.TypeIdentifier += "/HR";
        }

        return deviceItem;
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack,
        bool withConnectionReceiver)
    {
        // A missing rack yields an empty sequence rather than an error.
        if (null == rack)
        {
            return Enumerable.Empty<IDeviceItem>();
        }

        // Only visible slots are exported, and empty slots are skipped below, so the result can
        // hold fewer items than there are slots.
        var slots = rack.GetSlots(this.SolutionGraph).Where(s => s.Visible);
        var enumeratedItemList = new List<IDeviceItem>();

        foreach (var slot in slots)
        {
            var module = slot.PluggedModule(this.SolutionGraph);

            if (null == module)
            {
                continue;
            }

            // The mapping runs before CreateModuleItem so the item is built from the mapped value,
            // and it is written back onto the module object itself.
            module = this.ReplaceCpuBundles(module);
            var item = this.CreateModuleItem(device, module);
            this.AddAccessories(device, module, item);

            if (item.TypeName.Contains(PmModule))
            {
                // Overrides whatever position CreateModuleItem assigned to this item.
                item.PositionNumber = 100;
            }

            enumeratedItemList.Add(item);
        }
        return enumeratedItemList;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var unpluggedRacks = device.GetArticlesUnplugged<Rack>(this.SolutionGraph).ToList();
        var rackWithModules = new List<IDeviceItem>();
        var totalAmountOfRacks = unpluggedRacks.Count;
        Rack originalRack = null;
        Rack redundantMasterRack = null;
        // For a device that is not highly available and redundant, both racks stay null, so
        // neither special branch in the loop can apply.
        if (_calculator.IsHighlyAvailableAndRedundant(device))
        {
            originalRack = _calculator.OriginalRackOfDevice(device, SolutionGraph);
            redundantMasterRack = _calculator.RedundantRackOfDevice(SolutionGraph, originalRack);
        }

        for (var i = 0; i < totalAmountOfRacks; i++)
        {
            // Racks keep the order of the unplugged list, and the loop index is passed along as
            // the rack's index.
            var originalRackWithModules = GetRackWithModules(device, unpluggedRacks[i], i);

            if (redundantMasterRack != null && unpluggedRacks[i] == redundantMasterRack)
            {
                // redundant is built-in in AML
                originalRackWithModules.BuiltIn = true;
                originalRackWithModules.ClearTypeIdentifier();
                originalRackWithModules.ClearTypeName();
                // BreadthFlatten walks all nested elements, so every descendant device item, not
                // just the direct children, is marked built-in and loses its type identifier;
                // unlike the rack, descendants keep their type names.
                foreach (var deviceItem in originalRackWithModules.Elements.BreadthFlatten(element =>
                             element.Elements).OfType<IDeviceItem>())
                {
                    deviceItem.BuiltIn = true;
                    deviceItem.ClearTypeIdentifier();
                }
            }

            if (originalRack != null && unpluggedRacks[i] == originalRack)
            {
                originalRackWithModules.FirmwareVersion = "/HR";
            }
            rackWithModules.Add(originalRackWithModules);
        }
        // Accessories are added only after every rack, so they follow the racks in the returned
        // list.
        AddUnpluggedAccessories(device, rackWithModules);
        return rackWithModules;
    }

    private void AddUnpluggedAccessories(Device device, ICollection<IDeviceItem> rackWithModules)
    {
        var accessories = device.GetArticlesUnplugged<Accessory>(SolutionGraph).ToList();

        foreach (var accessory in accessories)
        {
            // Each accessory becomes a standalone top-level item named after the accessory, beside
            // the racks rather than inside one.
            var deviceItem = AutomationMlFactory.CreateDeviceItem(accessory.Name);
            AutomationMlAttributesHelper.AddAccessoryPropertyValues(ProductService, deviceItem, accessory);
            rackWithModules.Add(deviceItem);
        }
    }

    private Module ReplaceCpuBundles(Module module)
    {
        // Returns the same instance it modified, not a copy.
        module.Mlfb = BundleDefinition.MapTstToTiaPortal(module.Mlfb);
        return module;
    }
}
