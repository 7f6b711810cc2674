/*
 * Turns a soft-starter device into an AutomationML device with one rack item. The rack holds a
 * built-in module at position 0, a head module at position 2 and the device's accessories.
 * CreateDevice and GetRackDeviceItems both pick the device's first Module article, and there is no
 * export when none exists. Accessory positions come from GetAccessorySlotNumber. It puts the HMI
 * accessory at a fixed slot and numbers the others with one counter, passed by ref, that skips
 * positions 2 and 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class Dalrilin3Rw5ExportConverter : ExportConverterBase
{
    private const string RackItemTypeIdentifier = "System:Rack.DSStarter3RW5";
    private const int RackNumber = 0;
    private const int HmiAccessoryModuleSlotNumber = 3;
    private const string RackName = "Rail_0";
    private const int RackSlotCount = 4;
    private const string CommunicationModuleMlfb = "3RW5980-0C";

    public Dalrilin3Rw5ExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        :base(solutionGraph, productService, equipmentIdentifierService, state)
    {
        
    }

    public override IDevice CreateDevice(Device device)
    {
        // Without a Module article the device yields null and is not exported at all, so no empty
        // rack is written.
        var main = SolutionGraph.GetArticles(device).OfType<Module>().FirstOrDefault();
        return main == null ? null : base.CreateDevice(device);
    }

    private IDeviceItem CreateRackItem(IArticle article)
    {
        var result = AutomationMlFactory.CreateDeviceItem(RackName);

        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, article.Mlfb, RackNumber, result);

        result.TypeIdentifier = RackItemTypeIdentifier;

        return result;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        // Uses the same lookup as CreateDevice, so the rack is built from the same article that
        // let the device through.
        var main = SolutionGraph.GetArticles(device).OfType<Module>().FirstOrDefault();
        if (null == main)
            return Array.Empty<IDeviceItem>();

        var rackItem = CreateRackItem(main);

        // The loop runs five times, 0 through 4, because of the <= test. Only slots 0 and 2
        // produce an item, and the null results for the other slots are dropped.
        for (var slotCounter = 0; slotCounter <= RackSlotCount; slotCounter++)
        {
            var deviceItem = CreateDeviceItem(main, slotCounter, device.DeviceTypeId);
            if(deviceItem != null)
                rackItem.AddElement(deviceItem);
        }

        AddAccessories(device, rackItem);

        return rackItem.Yield();
    }

    /// <summary>
    /// Slot 0 gives the built-in module and slot 2 the head module. Any other slot returns null
    /// before PositionNumber is set, so callers must check for null.
    /// </summary>
    protected IDeviceItem CreateDeviceItem(Article article, int slotCounter, string deviceType)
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
        var headModuleItem = AutomationMlFactory.CreateDeviceItem("Starter_1");
        headModuleItem.BuiltIn = false;
        headModuleItem.TypeIdentifier = "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(article.Mlfb);
        headModuleItem.TypeName = AutomationMlAttributesHelper.GetEncodingModuleName(ProductService, article.Mlfb);
        headModuleItem.DeviceItemType = "HeadModule";
        // Only device type "3RW52" gets "V2.0". Every other value, null included, gets "V1.0".
        headModuleItem.FirmwareVersion = GetFirmwareVersion(deviceType);

        // GetRackDeviceItems always passes a Module, so channels are added on that path.
        if (article is Module module)
        {
            AddChannels(headModuleItem, module);
        }

        return headModuleItem;
    }

    private string GetFirmwareVersion(string deviceType)
    {
        return deviceType == "3RW52" ? "V2.0" : "V1.0";
    }

    private IDeviceItem CreateBuiltInModule(Article article)
    {
        var builtInModuleItem = AutomationMlFactory.CreateDeviceItem("DALRILIN 3RW5 Soft Starter");
        builtInModuleItem.BuiltIn = true;
        builtInModuleItem.TypeIdentifier = "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(article.Mlfb);
        // Takes the local time at export, so repeated exports of the same device differ in this
        // attribute.
        builtInModuleItem.InstallationDate = DateTime.Now;
        AutomationMlAttributesHelper.SetEquipmentIdentifierAttributes(builtInModuleItem, EquipmentIdentifierService, article);
        return builtInModuleItem;
    }

    protected void AddAccessories(Device device, IDeviceItem rackItem)
    {
        // Shared with GetAccessorySlotNumber through ref, so each non-HMI accessory continues the
        // numbering of the one before.
        var shiftedElementCount = 0;
        // Sorting on a bool puts false first, so accessories whose Mlfb starts with
        // CommunicationModuleMlfb come first and get the lowest free positions. OrderBy is stable,
        // so the rest keep their order.
        foreach (var accessoryItem in SolutionGraph.GetAccessories(device)
                                                   .OrderBy(accessory => !accessory.Mlfb.StartsWith(CommunicationModuleMlfb))
                                                   .ToList())
        {
            var deviceItem = CreateModuleItem(device, accessoryItem);
            deviceItem.PositionNumber = GetAccessorySlotNumber(accessoryItem, ref shiftedElementCount);

            rackItem.AddElement(deviceItem);
        }
    }

    /// <summary>
    /// An HMI accessory returns 3 and leaves the counter unchanged. Otherwise the counter is raised
    /// and then moved past 2 and 3. Starting from 0, this gives 1, then 4 (2 and 3 skipped), then
    /// 5.
    /// </summary>
    private int GetAccessorySlotNumber(Accessory accessoryItem, ref int slotCounter)
    {
        if (ProductService.GetArticlePropertyValue(accessoryItem.Mlfb, "ExternalId")
                          .AsString() == "3RW_HMI")
            return HmiAccessoryModuleSlotNumber;

        var shiftedPositionNumbers = new[] { 2, 3 };
        slotCounter++;
        while (shiftedPositionNumbers.Contains(slotCounter))
        {
            slotCounter++;
        }

        return slotCounter;
    }
}
