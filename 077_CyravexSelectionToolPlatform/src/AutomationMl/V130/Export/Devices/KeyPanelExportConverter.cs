/*
 * Exports a panel device with a fixed device type identifier and one "Rail" rack that holds the
 * panel as head module at position 0. The panel is the first article in the device's graph that
 * belongs to the "Panel" group. Its order number drives three lookups: the rack type identifier
 * from a product property, the head module's type name from a hard-coded table, and whether an
 * extra failsafe module is placed in the rack. GetRackDeviceItems always yields exactly one rack.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V100.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class KeyPanelExportConverter : ExportConverterBase
{
    private const string RackName = "Rail";
    private const int RackNumber = 0;
    /// <summary>
    /// Applied to every exported device, whichever panel article it holds.
    /// </summary>
    private const string KeyPanelDeviceTypeIdentifier = "System:Device.KP8";

    public KeyPanelExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    private IDeviceItem CreateRackItem(string panel)
    {
        var result = AutomationMlFactory.CreateDeviceItem(RackName);
        result.TypeIdentifier = GetRackTypeIdentifier(panel);
        result.TypeName = RackName;
        result.PositionNumber = RackNumber;
        result.BuiltIn = false;
        return result;
    }

    public override IDevice CreateDevice(Cyravex.Business.SelectionTool.Model.Device device)
    {
        var result = AutomationMlFactory.CreateDevice(device);

        AutomationMlAttributesHelper.AddDevicePropertyValues(result, device.DeviceTypeId);

        // Overwrites the factory's type identifier, so every panel variant shares the same
        // identifier.
        result.TypeIdentifier = KeyPanelDeviceTypeIdentifier;

        return result;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Cyravex.Business.SelectionTool.Model.Device device)
    {
        var panel = GetPanel(device);

        var rackItem = CreateRackItem(panel.Mlfb);

        var moduleItem = CreateModuleItem(device, panel);

        // These values are set after CreateModuleItem, so they override whatever that method
        // assigned.
        moduleItem.PositionNumber = 0;
        moduleItem.TypeName = GetTypeName(panel.Mlfb);
        moduleItem.DeviceItemType = "HeadModule";

        AddAccessories(device, panel, moduleItem);

        rackItem.AddElement(moduleItem);

        // Runs after the head module is added, so any extra module follows it among the rack's
        // children.
        HandleFailsafeSpecialCases(rackItem, panel);

        yield return rackItem;
    }

    private void HandleFailsafeSpecialCases(IDeviceItem parent, Article panel)
    {
        // Only this order number gets the extra module, a sibling of the head module placed at
        // rack position 5.
        if (panel.Mlfb == "6AV3688-3EH47-0AX0")
        {
            var moduleItem = AutomationMlFactory.CreateDeviceItem("F-DI_1");
            moduleItem.BuiltIn = false;
            moduleItem.TypeIdentifier = "System:KP32F.ModuleF";
            moduleItem.PositionNumber = 5;

            parent.AddElement(moduleItem);
        }
    }

    /// <summary>
    /// Maps three known order numbers to type names; any other order number returns null and leaves
    /// the head module's TypeName null.
    /// </summary>
    private static string GetTypeName(string panel)
    {
        if (panel == "6AV3688-3AY36-0AX0")
        {
            return "KP8";
        }

        if (panel == "6AV3688-3AF37-0AX0")
        {
            return "KP8F";
        }

        if (panel == "6AV3688-3EH47-0AX0")
        {
            return "KP32F";
        }

        return null;
    }

    private string GetRackTypeIdentifier(string panel)
    {
        // Reads the "AmlRackTypeIdentifier" product property of the panel's order number as a
        // string.
        return ProductService.GetArticlePropertyValue(panel, "AmlRackTypeIdentifier").AsString();
    }

    /// <summary>
    /// The first article in the graph's order that is in the panel group is used.
    /// </summary>
    private Article GetPanel(Cyravex.Business.SelectionTool.Model.Device device) => SolutionGraph.GetArticles(device).FirstOrDefault(IsPanel);

    private bool IsPanel(Article art) => ProductService.IsMemberOfArticleGroup(art.Mlfb, "Panel");
}
