using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
/// Converts generic GSD field devices: only the device, its first rack and its head module are
/// mapped, and the head module becomes a fixed placeholder article that carries the network
/// interfaces.
/// </summary>
internal class OtherDeviceImportConverter(
    ISolutionGraph localSolutionGraph,
    IProductService productService,
    IFailsafeService failsafeService,
    IAccessoryTypeService accessoryTypeService,
    IDeviceFactoryService deviceFactoryService,
    IAutomationProject automationProject,
    string deviceTypeId)
    : DeviceImportConverterBase(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
{
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Non-GSD devices get no rack content from this converter; the device itself was already
        // created by the base class.
        if (!AutomationMlStructureHelper.IsGsdDevice(automationDevice))
            return;

        // set device type identifier for GSD devices
        SetGsdDeviceTypeIdentifier(tstDevice, automationDevice);

        // find rack which is the direct child of the device in the automation ml structure
        var rackElement = automationDevice.Elements.OfType<IDeviceItem>().FirstOrDefault();
        // Without a rack there is no head module to look for, so the device keeps only its type
        // identifier.
        if (rackElement == null)
            return;
        
        // set type identifier and arrangement type for GSD racks
        SetGsdRackTypeIdentifier(tstDevice, rackElement);

        // find headmodule which is the direct child of the rack in the automation ml structure
        var deviceItems = rackElement.Elements.OfType<IDeviceItem>().ToList();
        // A head module is only accepted if it has a type identifier and is of type "HeadModule";
        // other rack children are never converted.
        var headModule = TryGetHeadModule(deviceItems);

        // If no head module matches, no placeholder is created and no interfaces or ports are
        // built.
        if (headModule == null)
            return;

        // create the dummy module for the head module
        const string dummyModuleMlfb = "TST_0000028";
        // The placeholder article is created from the head module element, so ports built below
        // hang off this article and not off a real product.
        var dummyModule = CreateArticle(headModule, dummyModuleMlfb);
        SetGsdHeadModuleTypeIdentifier(tstDevice, headModule);
        SetGsdHeadModuleName(tstDevice, headModule);
        SetGsdHeadModuleTypeName(tstDevice, headModule);

        // move physical ports to headmodule
        var communicationInterfaces = headModule.Elements.OfType<ICommunicationInterface>();
        // Interfaces are read from the head module, not the device, so ports outside the head
        // module are not imported.
        BuildNetworkInterfacesAndPorts(tstDevice, communicationInterfaces, dummyModule);
    }
        
    /// <summary>
    /// Empty identifiers are skipped so an earlier value is not overwritten with nothing.
    /// </summary>
    private static void SetGsdDeviceTypeIdentifier(Device tstDevice, IDevice automationDevice)
    {
        var deviceTypeIdentifier = automationDevice.TypeIdentifier;
        if (string.IsNullOrEmpty(deviceTypeIdentifier))
            return;
        AutomationMlStructureHelper.SetAutomationMlGsdDeviceTypeIdentifierProperty(tstDevice, deviceTypeIdentifier);
    }

    private static void SetGsdHeadModuleName(Device tstDevice, IDeviceItem headModule)
    {
        // HeadModule IProduct is missing the required attribute "Name" (as opposed to the internal unique identifier "ID"), so we can not access it
        // -> instead use the IModelBase interface to access it which implements the method Name itself from the root class ModelBase
        var headModuleName = headModule.Name;
        // Unlike the identifier setters, the name is written even when null or empty.
        tstDevice.SetProperty("AutomationMlGsdHeadModuleName", headModuleName, true);
    }

    private static void SetGsdHeadModuleTypeIdentifier(Device tstDevice, IDeviceItem headModule)
    {
        var headModuleTypeIdentifier = headModule.TypeIdentifier;
        if (string.IsNullOrEmpty(headModuleTypeIdentifier))
            return;
        AutomationMlStructureHelper.SetAutomationMlGsdHeadModuleIdentifierProperty(tstDevice, headModuleTypeIdentifier);
    }

    private static void SetGsdHeadModuleTypeName(Device tstDevice, IDeviceItem headModule)
    {
        var headModuleTypeName = headModule.TypeName;
        // Also written unconditionally, including a null type name.
        tstDevice.SetProperty("AutomationMlGsdHeadModuleTypeName", headModuleTypeName, true);
    }
    
    private static void SetGsdRackTypeIdentifier(Device tstDevice, IDeviceItem rackElement)
    {
        var rackTypeIdentifier = rackElement.TypeIdentifier;
        if (string.IsNullOrEmpty(rackTypeIdentifier))
            return;
        AutomationMlStructureHelper.SetAutomationMlGsdRackTypeIdentifierProperty(tstDevice, rackTypeIdentifier);
    }

    /// <summary>
    /// Returns the first match in document order, so when there are several head modules only the
    /// first is used.
    /// </summary>
    private static IDeviceItem? TryGetHeadModule(IEnumerable<IDeviceItem> rackElements) => 
        rackElements.FirstOrDefault(item =>
            !string.IsNullOrEmpty(item.TypeIdentifier) && item.DeviceItemType == "HeadModule");
}
