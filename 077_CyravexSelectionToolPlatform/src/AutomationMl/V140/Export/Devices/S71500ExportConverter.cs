/*
 * Converts a selection-tool device into export device items for AutomationML. CreateDevice extends
 * the base device's type identifier, and GetRackDeviceItems builds one item per unplugged rack and
 * then appends the device's unplugged accessories. CreateRackModuleItems turns each visible,
 * occupied slot of a rack into a module item. A single HighAvailabilityAndRedundancyCalculator is
 * shared by these steps to detect high-availability redundant devices and to locate their original
 * and redundant racks.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

internal class S71500ExportConverter : ExportConverterBase
{
    /// <summary>
    /// Created once per converter and used both for the type identifier suffix and for picking out
    /// the original and redundant racks.
    /// </summary>
    private readonly HighAvailabilityAndRedundancyCalculator _calculator;

    private const string PmModule = "PM1507";

    public S71500ExportConverter(ISolutionGraph solutionGraph, IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
        _calculator = new HighAvailabilityAndRedundancyCalculator();
    }

    protected override bool StoreChannelsInContainerObject => true;

    public override IDevice CreateDevice(Device device)
    {
        IDevice createDevice = base.CreateDevice(device);

        // Suffixes are appended in a fixed order, so an identifier "X" on a device that is both
        // SIPLUS and redundant becomes "X.SIPLUS/HR".
        if (device.GetArticlesPluggedInRacks<Article>(SolutionGraph).Any(p =>
                ProductService.IsMemberOfArticleGroup(p.Mlfb, "Siplus")))
        {
            createDevice.TypeIdentifier += ".SIPLUS";
        }

        if (_calculator.IsHighlyAvailableAndRedundant(device))
        {
            createDevice.TypeIdentifier += "/HR";
        }

        return createDevice;
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack, bool withConnectionReceiver)
    {
        // A missing rack yields an empty sequence rather than an error.
        if (null == rack)
        {
            return [];
        }

        // Hidden slots are left out, and slots without a plugged module are skipped in the loop
        // below.
        IEnumerable<Slot> slots = rack.GetSlots(SolutionGraph).Where(s => s.Visible);

        var deviceItems = new List<IDeviceItem>();

        foreach (Slot slot in slots)
        {
            Module module = slot.PluggedModule(SolutionGraph);

            if (null == module)
            {
                continue;
            }

            // The Mlfb is mapped before the item is created, so the item and its accessories are
            // built from the mapped value.
            module = ReplaceCpuBundles(module);

            IDeviceItem item = CreateModuleItem(device, module);
            AddAccessories(device, module, item);

            // Any item whose type name contains PmModule gets position 100, whatever slot it was
            // plugged in.
            if (item.TypeName.Contains(PmModule))
            {
                item.PositionNumber = 100;
            }
            
            deviceItems.Add(item);
        }

        return deviceItems;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var racks = device.GetArticlesUnplugged<Rack>(SolutionGraph)
            .ToList();
        var rackWithModules = new List<IDeviceItem>();

        int count = racks.Count;

        Rack originalRack = null;
        Rack redundantRack = null;
        
        // Both racks stay null for devices that are not redundant, so the two rack checks in the
        // loop never match.
        if (_calculator.IsHighlyAvailableAndRedundant(device))
        {
            originalRack = _calculator.OriginalRackOfDevice(device, SolutionGraph);
            redundantRack = _calculator.RedundantRackOfDevice(SolutionGraph, originalRack);
        }
        
        for (int i = 0; i < count; ++i)
        {
            if (racks[i].GetArticlesPlugged<Article>(SolutionGraph)
                .Any(p => ProductService.IsMemberOfArticleGroup(p.Mlfb, "Siplus")))
            {
                // The Mlfb is overwritten on the rack itself before GetRackWithModules runs, so
                // the built item reflects the new value.
                racks[i].Mlfb = "6AG1590-0AA0-7AA0";
            }

            // The rack's index in the unplugged list is passed as its position.
            IDeviceItem item = GetRackWithModules(device, racks[i], i);

            // The redundant rack becomes built-in and loses its type identifier and type name, and
            // every nested device item, found breadth-first, becomes built-in and loses its type
            // identifier but keeps its type name.
            if (null != redundantRack && racks[i] == redundantRack)
            {
                item.BuiltIn = true;
                item.ClearTypeIdentifier();
                item.ClearTypeName();
                
                foreach (IDeviceItem child in item.Elements.BreadthFlatten(element => element.Elements).OfType<IDeviceItem>())
                {
                    child.BuiltIn = true;
                    child.ClearTypeIdentifier();
                }
            }

            if (null != originalRack && racks[i] == originalRack)
            {
                // The "/HR" marker goes into the firmware version of the original rack only.
                item.FirmwareVersion = "/HR";
            }

            rackWithModules.Add(item);
        }

        // Accessories are appended after all racks, so they follow the rack items in the result.
        AddUnpluggedAccessories(device, rackWithModules);

        return rackWithModules;
    }

    /// <summary>
    /// Each unplugged accessory becomes a device item named after it, with its property values
    /// added through AutomationMlAttributesHelper.
    /// </summary>
    private void AddUnpluggedAccessories(Device device, ICollection<IDeviceItem> rackWithModules)
    {
        var unpluggedAccessories = device.GetArticlesUnplugged<Accessory>(SolutionGraph).ToList();

        foreach (Accessory accessory in unpluggedAccessories)
        {
            IDeviceItem deviceItem = AutomationMlFactory.CreateDeviceItem(accessory.Name);
            Helpers.AutomationMlAttributesHelper.AddAccessoryPropertyValues(ProductService, deviceItem, accessory);

            rackWithModules.Add(deviceItem);
        }
    }

    /// <summary>
    /// Rewrites the module's Mlfb through BundleDefinition.MapTstToTiaPortal and returns the
    /// module.
    /// </summary>
    private static Module ReplaceCpuBundles(Module module)
    {
        module.Mlfb = BundleDefinition.MapTstToTiaPortal(module.Mlfb);

        return module;
    }
}
