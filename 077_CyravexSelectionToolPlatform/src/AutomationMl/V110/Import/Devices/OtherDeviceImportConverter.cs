/*
 * Stores the GSD device's, rack's and head module's type identifiers on the target device, along
 * with the head module's name and type name. The head module then becomes the device's article
 * under a fixed article number. Network interfaces and ports are built from the communication
 * interfaces directly below the head module. Devices that are not GSD devices get no rack items at
 * all.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

/// <summary>
/// Handles the import of device types that are neither supported by the more specific device import converters, nor the default device import converter.
/// Currently supports GSD devices.
/// </summary>
internal class OtherDeviceImportConverter : DeviceImportConverterBase
{
    public OtherDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    /// <summary>
    /// Each missing step ends the import early: not a GSD device, no device item below the device,
    /// or no head module in the rack. The device type identifier is already stored before the rack
    /// is checked.
    /// </summary>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        if (!AutomationMlStructureHelper.IsGsdDevice(automationDevice))
        {
            return;
        }

        SetGsdDeviceTypeIdentifier(tstDevice, automationDevice);

        // The rack here is the first child that is an IDeviceItem, not simply the first child as
        // in the Iwlan and key panel converters.
        var rack = automationDevice.Elements.OfType<IDeviceItem>().FirstOrDefault();

        if (rack == null)
        {
            return;
        }

        SetGsdRackTypeIdentifier(tstDevice, rack);

        var rackElements = rack.Elements.OfType<IDeviceItem>().ToList();
        var gsdHeadModule = TryGetHeadModule(rackElements);

        if (gsdHeadModule == null)
        {
            return;
        }

        // Every GSD head module is created under this same article number, whatever its source
        // type.
        const string MLFB = "TST_0000028";
        var firstDeviceItem = CreateArticle(gsdHeadModule, MLFB);

        // Name and type name are always written, even when empty. The identifier properties are
        // skipped for null or empty values.
        SetGsdHeadModuleTypeIdentifier(tstDevice, gsdHeadModule);
        SetGsdHeadModuleName(tstDevice, gsdHeadModule);
        SetGsdHeadModuleTypeName(tstDevice, gsdHeadModule);

        // Only interfaces that are direct children of the head module are used.
        var communicationInterfaces = gsdHeadModule.Elements.OfType<ICommunicationInterface>();

        BuildNetworkInterfacesAndPorts(tstDevice, communicationInterfaces, firstDeviceItem);
    }

    private static void SetGsdDeviceTypeIdentifier(Device tstDevice, IDevice automationDevice)
    {
        var typeIdentifier = automationDevice.TypeIdentifier;

        if (string.IsNullOrEmpty(typeIdentifier))
        {
            return;
        }

        AutomationMlStructureHelper.SetAutomationMlGsdDeviceTypeIdentifierProperty(tstDevice, typeIdentifier);
    }

    private static void SetGsdHeadModuleName(Device tstDevice, IDeviceItem headModule)
    {
        tstDevice.SetProperty("AutomationMlGsdHeadModuleName", headModule.Name);
    }

    private static void SetGsdHeadModuleTypeIdentifier(Device tstDevice, IDeviceItem headModule)
    {
        var typeIdentifier = headModule.TypeIdentifier;

        if (string.IsNullOrEmpty(typeIdentifier))
        {
            return;
        }

        AutomationMlStructureHelper.SetAutomationMlGsdHeadModuleIdentifierProperty(tstDevice, typeIdentifier);
    }

    private static void SetGsdHeadModuleTypeName(Device tstDevice, IDeviceItem headModule)
    {
        tstDevice.SetProperty("AutomationMlGsdHeadModuleTypeName", headModule.TypeName);
    }

    private static void SetGsdRackTypeIdentifier(Device tstDevice, IDeviceItem rackElement)
    {
        var typeIdentifier = rackElement.TypeIdentifier;

        if (string.IsNullOrEmpty(typeIdentifier))
        {
            return;
        }

        AutomationMlStructureHelper.SetAutomationMlGsdRackTypeIdentifierProperty(tstDevice, typeIdentifier);
    }

    /// <summary>
    /// The head module is the first rack item with a non-empty type identifier whose DeviceItemType
    /// is exactly "HeadModule".
    /// </summary>
    private static IDeviceItem? TryGetHeadModule(IEnumerable<IDeviceItem> rackElements)
    {
        return rackElements.FirstOrDefault(item => !string.IsNullOrEmpty(item.TypeIdentifier) && item.DeviceItemType == "HeadModule");
    }
}
