/*
 * Exports devices from properties stored on the device itself. CreateDevice keeps the base result
 * and replaces only its type identifier with the device's GSD device type identifier property.
 * GetRackDeviceItems builds one rack named "Rack" at position 0 with a type identifier from the
 * device. If the device has any article, the first one becomes the head module, whose identifier,
 * name and type name are taken from device properties where those are non-empty. A device without
 * articles still exports its empty rack.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class OtherDeviceExportConverter : ExportConverterBase
{
    #region Properties

    /// <summary>
    /// The rack name is also used as the rack's type name.
    /// </summary>
    private const string CentralRackName = "Rack";
    private const int CentralRackNumber = 0;

    #endregion

    #region Construction and destruction

    public OtherDeviceExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    #endregion

    #region Methods

    /// <inheritdoc />
    public override IDevice CreateDevice(Cyravex.Business.SelectionTool.Model.Device device)
    {
        var createDevice = base.CreateDevice(device);

        var typeIdentifierProperty = AutomationMlStructureHelper.GetAutomationMlGsdDeviceTypeIdentifierProperty(device);
        // Assigned without any check, unlike the head module values, which only apply when
        // non-empty.
        createDevice.TypeIdentifier = typeIdentifierProperty;

        return createDevice;
    }

    private IDeviceItem CreateRackItem(Cyravex.Business.SelectionTool.Model.Device device)
    {
        var result = AutomationMlFactory.CreateDeviceItem(CentralRackName);
        result.PositionNumber = CentralRackNumber;
        result.TypeName = CentralRackName;
        var typeIdentifierProperty = AutomationMlStructureHelper.GetAutomationMlGsdRackTypeIdentifierProperty(device);
        result.TypeIdentifier = typeIdentifierProperty;
        return result;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Cyravex.Business.SelectionTool.Model.Device device)
    {
        var rackItem = CreateRackItem(device);

        // The first article is taken without any group filter and treated as the head module.
        var headModule = SolutionGraph.GetArticles(device).FirstOrDefault();
        if (null == headModule)
        {
            // The empty rack is still returned, so every device of this kind exports exactly one
            // rack.
            return rackItem.Yield();
        }

        var modules = new List<IDeviceItem>();
        var moduleItem = CreateModuleItem(device, headModule);
        SetHeadModuleItemProperties(device, moduleItem);
        AddAccessories(device, headModule, moduleItem);

        modules.Add(moduleItem);
        // ReplaceElements makes the head module the rack's only child instead of appending it.
        rackItem.ReplaceElements(modules);

        return rackItem.Yield();
    }

    /// <summary>
    /// Each of the three properties is applied only when it is non-null and non-empty, so missing
    /// ones keep the values from CreateModuleItem. The "as string" casts yield null for non-string
    /// property values, which then count as missing. DeviceItemType is set in every case.
    /// </summary>
    private static void SetHeadModuleItemProperties(Cyravex.Business.SelectionTool.Model.Device device, IDeviceItem moduleItem)
    {
        var typeIdentifierProperty = AutomationMlStructureHelper.GetAutomationMlGsdHeadModuleIdentifierProperty(device);
        var headModuleNameProperty = device.GetProperty("AutomationMlGsdHeadModuleName") as string;
        var headModuleTypeNameProperty = device.GetProperty("AutomationMlGsdHeadModuleTypeName") as string;

        if (!string.IsNullOrEmpty(typeIdentifierProperty))
        {
            moduleItem.TypeIdentifier = typeIdentifierProperty;
        }

        if (!string.IsNullOrEmpty(headModuleNameProperty))
        {
            moduleItem.Name = headModuleNameProperty;
        }

        if (!string.IsNullOrEmpty(headModuleTypeNameProperty))
        {
            moduleItem.TypeName = headModuleTypeNameProperty;
        }

        moduleItem.DeviceItemType = "HeadModule";
    }

    #endregion

}
