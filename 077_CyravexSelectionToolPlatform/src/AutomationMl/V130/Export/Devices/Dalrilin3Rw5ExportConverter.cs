/*
 * Turns a soft-starter device into one exported rack. CreateDevice exports the device only when
 * the solution graph holds a Module article for it. GetRackDeviceItems then builds a rack from
 * that first Module, with a built-in item at position 0 and a head module at position 2, followed
 * by one item per accessory. Accessory positions come from a counter that is shared across the
 * accessory loop and skips positions 2 and 3, while the HMI accessory is pinned to position 3.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class Dalrilin3Rw5ExportConverter : ExportConverterBase
{
    // The built-in module is at position number 0, the head module at 2.

    private const string RackItemTypeIdentifier = "System:Rack.DSStarter3RW5";
    /// <summary>
    /// Rack number passed to AddRackPropertyValues; GetRackDeviceItems builds only this one rack.
    /// </summary>
    private const int RackNumber = 0;
    private const int HmiAccessoryModuleSlotNumber = 3;
    private const string RackName = "Rail_0";
    private const int RackSlotCount = 4;
    private const string CommunicationModuleMlfb = "3RW5980-0C";

    public Dalrilin3Rw5ExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {}

    public override IDevice? CreateDevice(Device device)
    {
        // A device without any Module article yields null, so nothing is exported for it;
        // otherwise the base class builds the device.
        var module = SolutionGraph.GetArticles(device).OfType<Cyravex.Business.SelectionTool.Model.Module>().FirstOrDefault();

        return null != module ? base.CreateDevice(device) : null;
    }

    private IDeviceItem CreateRackItem(IArticle article)
    {
        var rackItem = AutomationMlFactory.CreateDeviceItem(RackName);
        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, article.Mlfb, RackNumber, rackItem);
        rackItem.TypeIdentifier = RackItemTypeIdentifier;
        return rackItem;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var module = SolutionGraph.GetArticles(device).OfType<Cyravex.Business.SelectionTool.Model.Module>().FirstOrDefault();
        if (null == module)
        {
            return Enumerable.Empty<IDeviceItem>();
        }

        var rackItem = CreateRackItem(module);

        // Visits positions 0 through RackSlotCount inclusive, but CreateDeviceItem returns null
        // for every position except 0 and 2, so only the built-in and head module items are added
        // here.
        for (var i = 0; i <= RackSlotCount; i++)
        {
            var deviceItem = CreateDeviceItem(module, i, device.DeviceTypeId);
            if (null != deviceItem)
            {
                rackItem.AddElement(deviceItem);
            }
        }

        AddAccessories(device, rackItem);
        return rackItem.Yield();
    }

    protected IDeviceItem? CreateDeviceItem(Article article, int slotCounter, string deviceType)
    {
        IDeviceItem deviceItem;

        switch (slotCounter)
        {
            case 0:
                deviceItem = CreateBuiltInModule(article);
                break;
            case 2:
                deviceItem = CreateHeadModule(article, deviceType);
                break;
            default:
                return null;
        }

        deviceItem.PositionNumber = slotCounter;
        return deviceItem;
    }

    protected IDeviceItem CreateHeadModule(Article article, string deviceType)
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem("Starter_1");

        deviceItem.BuiltIn = false;
        deviceItem.TypeIdentifier = "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(article.Mlfb);
        deviceItem.TypeName = AutomationMlAttributesHelper.GetEncodingModuleName(ProductService, article.Mlfb);
        deviceItem.DeviceItemType = "HeadModule";
        // Firmware depends only on the device type ID passed in from the device, not on the
        // article.
        deviceItem.FirmwareVersion = GetFirmwareVersion(deviceType);

        // Channels are added only when the article is a Module; GetRackDeviceItems always passes
        // one.
        if (article is Cyravex.Business.SelectionTool.Model.Module module)
        {
            AddChannels(deviceItem, module);
        }

        return deviceItem;
    }

    /// <summary>
    /// Only the device type "3RW52" maps to V2.0; any other value, including null, gives V1.0.
    /// </summary>
    private string GetFirmwareVersion(string deviceType) => deviceType == "3RW52" ? "V2.0" : "V1.0";

    private IDeviceItem CreateBuiltInModule(Article article)
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem("DALRILIN 3RW5 Soft Starter");

        deviceItem.BuiltIn = true;
        deviceItem.TypeIdentifier = "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(article.Mlfb);
        // Stamps the time of the export, so each export yields a different installation date.
        deviceItem.InstallationDate = DateTime.Now;

        deviceItem.SetEquipmentIdentifierAttributes(EquipmentIdentifierService, article);

        return deviceItem;
    }

    protected void AddAccessories(Device device, IDeviceItem rackItem)
    {
        // Counter passed by reference to GetAccessorySlotNumber; each non-HMI accessory first
        // increments it, so the first one lands on position 1.
        var slotNumber = 0;

        var accessories = SolutionGraph.GetAccessories(device);
        foreach (var accessory in accessories.OrderBy(accessory => !accessory.Mlfb.StartsWith(CommunicationModuleMlfb)).ToList()) // Put communication module at the end
        {
            // Creates an IDeviceItem.
            var accessoryItem = CreateModuleItem(device, accessory);

            //set and get slot number, hmi module should always go to slot 3
            accessoryItem.PositionNumber = GetAccessorySlotNumber(accessory, ref slotNumber);

            // Adds IDeviceItem to IRack.
            rackItem.AddElement(accessoryItem);
        }
    }

    /// <summary>
    /// HMI accessories return position 3 without touching the counter, so they never shift the
    /// others. Any other accessory advances the counter past 2 and 3, the head module's and the
    /// HMI's positions. Example: three non-HMI accessories get 1, then 4 (2 and 3 skipped), then 5.
    /// </summary>
    private int GetAccessorySlotNumber(Accessory accessoryItem, ref int slotCounter)
    {
        if (ProductService.GetArticlePropertyValue(accessoryItem.Mlfb, "ExternalId").AsString() == "3RW_HMI")
        {
            return HmiAccessoryModuleSlotNumber;
        }

        var occupiedSlots = new[] { 2, 3 };

        ++slotCounter;
        while (occupiedSlots.Contains(slotCounter))
        {
            ++slotCounter;
        }
        
        return slotCounter;
    }
}
