/*
 * Exports a key panel device as a fixed-type AML device with one Rail rack that holds the panel as
 * its head module. The panel is the device's first article in the Panel group. Its Mlfb selects
 * the rack type identifier from product data, sets the head module's type name and decides whether
 * an extra F-DI item is added. GetRackDeviceItems is an iterator, so all of this runs only when
 * its result is enumerated.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class KeyPanelExportConverter : ExportConverterBase
{
    private const string RackName = "Rail";
    private const int RackNumber = 0;

    private const string KeyPanelDeviceTypeIdentifier = "System:Device.KP8";

    public KeyPanelExportConverter(ISolutionGraph solutionGraph, IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService, ExportState state) :
        base(solutionGraph, productService, equipmentIdentifierService, state)
    {}
    private IDeviceItem CreateRackItem(string panel)
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem(RackName);
        deviceItem.TypeIdentifier = GetRackTypeIdentifier(panel);
        deviceItem.TypeName = RackName;
        deviceItem.PositionNumber = RackNumber;
        deviceItem.BuiltIn = false;

        return deviceItem;
    }

    public override IDevice CreateDevice(Device device)
    {
        var amlDevice = AutomationMlFactory.CreateDevice(device);
        AutomationMlAttributesHelper.AddDevicePropertyValues(amlDevice, device.DeviceTypeId);
        // Every key panel device gets this same type identifier, replacing any value set by the
        // factory or the attribute helper.
        amlDevice.TypeIdentifier = KeyPanelDeviceTypeIdentifier;

        return amlDevice;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var panel = GetPanel(device);

        var rackItem = CreateRackItem(panel.Mlfb);
        var panelItem = CreateModuleItem(device, panel);
        // The panel item is forced to position 0 of the rack and marked as head module.
        panelItem.PositionNumber = 0;
        // An Mlfb not listed in GetTypeName gives a null type name.
        panelItem.TypeName = GetTypeName(panel.Mlfb);
        panelItem.DeviceItemType = "HeadModule";

        AddAccessories(device, panel, panelItem);

        rackItem.AddElement(panelItem);

        // Runs after the panel is added, so for the failsafe panel the rack holds the panel at 0
        // followed by the F-DI item at 5.
        HandleFailsafeSpecialCases(rackItem, panel);

        yield return rackItem;
    }

    private void HandleFailsafeSpecialCases(IDeviceItem parent, Article panel)
    {
        //special case F-DI module: not part of the BOM, but must be in the AML
        if (panel.Mlfb == "6AV3688-3EH47-0AX0")
        {
            var partnerItem = AutomationMlFactory.CreateDeviceItem("F-DI_1");
            partnerItem.BuiltIn = false;
            partnerItem.TypeIdentifier = "System:KP32F.ModuleF";
            partnerItem.PositionNumber = 5;
            parent.AddElement(partnerItem);
        }
    }

    private static string? GetTypeName(string panel)
    {
        // Maps the three known Mlfb values to type names. For example, 6AV3688-3AF37-0AX0 gives
        // KP8F, and any other string gives null.
        return panel switch
        {
            "6AV3688-3AY36-0AX0" => "KP8",
            "6AV3688-3AF37-0AX0" => "KP8F",
            "6AV3688-3EH47-0AX0" => "KP32F",
            _ => null,
        };
    }

    private string? GetRackTypeIdentifier(string panel)
    {
        return ProductService.GetArticlePropertyValue(panel, "AmlRackTypeIdentifier").AsString(null, false);
    }

    private Article GetPanel(Device device)
    {
        // Takes the first article in the Panel group, and no other article is considered.
        return SolutionGraph.GetArticles(device).FirstOrDefault(IsPanel);
    }

    private bool IsPanel(Article art)
    {
        return ProductService.IsMemberOfArticleGroup(art.Mlfb, "Panel");
    }
}
