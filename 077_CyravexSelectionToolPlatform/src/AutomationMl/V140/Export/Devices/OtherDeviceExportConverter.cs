/*
 * Exports a device described by GSD properties. The base device has its type identifier replaced
 * by the GSD device value, and the device gets a single rack at position 0 whose type comes from
 * the GSD rack property. The device's first article becomes the head module and gets its
 * accessories attached. Its identifier, name and type name are overridden from device properties
 * only when those are set. A device with no article still yields the empty rack.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class OtherDeviceExportConverter : ExportConverterBase
{
    private const string CentralRackName = "Rack";
    private const int CentralRackNumber = 0;

    public OtherDeviceExportConverter(ISolutionGraph solutionGraph, IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService, ExportState state) :
        base(solutionGraph, productService, equipmentIdentifierService, state)
    { }

    public override IDevice CreateDevice(Device device)
    {
        var createDevice = base.CreateDevice(device);
        var gsdDeviceTypeIdentifier = AutomationMlStructureHelper.GetAutomationMlGsdDeviceTypeIdentifierProperty(device);
        // Overwrites the type identifier that the base CreateDevice chose.
        createDevice.TypeIdentifier = gsdDeviceTypeIdentifier;
        return createDevice;
    }

    private IDeviceItem CreateRackItem(Device device)
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem(CentralRackName);
        deviceItem.PositionNumber = CentralRackNumber;
        deviceItem.TypeName = CentralRackName;
        var gsdRackTypeIdentifier = AutomationMlStructureHelper.GetAutomationMlGsdRackTypeIdentifierProperty(device);
        deviceItem.TypeIdentifier = gsdRackTypeIdentifier;
        return deviceItem;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var rackItem = CreateRackItem(device);
        // Only the first article is exported, and any further articles produce no items.
        var article = SolutionGraph.GetArticles(device).FirstOrDefault();
        if (null == article)
        {
            return rackItem.Yield();
        }

        var modules = new List<IDeviceItem>();

        var headModule = CreateModuleItem(device, article);
        SetHeadModuleItemProperties(device, headModule);

        AddAccessories(device, article, headModule);
        modules.Add(headModule);
        // The rack ends up with exactly one child, the head module.
        rackItem.ReplaceElements(modules);
        return rackItem.Yield();
    }

    private static void SetHeadModuleItemProperties(Device device, IDeviceItem moduleItem)
    {
        var typeIdentifier = AutomationMlStructureHelper.GetAutomationMlGsdHeadModuleIdentifierProperty(device);
        var name = device.GetProperty("AutomationMlGsdHeadModuleName") as string;
        var typeName = device.GetProperty("AutomationMlGsdHeadModuleTypeName") as string;

        // Each override applies only when its value is non-empty, so a missing name property keeps
        // the name that CreateModuleItem gave. A property value that is not a string reads as null
        // through the as cast and is also ignored.
        if (!string.IsNullOrEmpty(typeIdentifier))
        {
            moduleItem.TypeIdentifier = typeIdentifier;
        }

        if (!string.IsNullOrEmpty(name))
        {
            moduleItem.Name = name;
        }

        if (!string.IsNullOrEmpty(typeName))
        {
            moduleItem.TypeName = typeName;
        }

        // Set unconditionally, even when none of the GSD properties exist.
        moduleItem.DeviceItemType = "HeadModule";
    }
}
