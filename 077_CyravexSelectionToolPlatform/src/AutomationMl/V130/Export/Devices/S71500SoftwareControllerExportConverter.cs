/*
 * Turns a software-controller device into at most one AutomationML device item. The item is named
 * after the device, and its CPU type name, item type, position and order-number type identifier
 * come from the device's first ordered Module. A device without such a module yields no item.
 */
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;
internal class S71500SoftwareControllerExportConverter : ExportConverterBase
{
    public S71500SoftwareControllerExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    public IDeviceItem CreateSoftwareControllerDeviceItem(Device tstDevice)
    {
        // Returns null when the device has no ordered Module, because GetRackDeviceItems then
        // yields an empty sequence.
        return GetRackDeviceItems(tstDevice).FirstOrDefault();
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        // Only the first ordered Module is read, and any further modules are ignored.
        Module deviceModule = device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph).FirstOrDefault();

        if (deviceModule == null)
            return Enumerable.Empty<IDeviceItem>();

        IDeviceItem deviceItem = AutomationMlFactory.CreateDeviceItem(device.Name);
        SetPropertiesToDeviceItem(deviceModule, deviceItem);

        return deviceItem.Yield();
    }

    private void SetPropertiesToDeviceItem(IArticle deviceModule, IDeviceItem item)
    {
        string deviceArticleMlfb = deviceModule.Mlfb;

        // Only this exact order number gives the F type name. Every other Mlfb, including unknown
        // ones, falls back to the plain type name.
        item.TypeName = deviceArticleMlfb == "6ES7 672-7FC01-0YA0"
            ? "CPU 1507S F"
            : "CPU 1507S";

        item.DeviceItemType = "Module, CPU";
        item.PositionNumber = 1;
        // The type identifier is the prefix "OrderNumber:" followed by the helper's order number
        // for the Mlfb.
        item.TypeIdentifier = "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(deviceArticleMlfb);
    }
}
