using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;
using System.ComponentModel.Composition;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;

/// <summary>
/// Handles GSD devices, which carry no rack of their own; it records their GSD identifiers and
/// names on the device and builds a dummy rack for the head module's interfaces.
/// </summary>
[DeviceConverter(DeviceTypes.OtherDevices.OtherDevice)]
[PartCreationPolicy(CreationPolicy.NonShared)]
internal class OtherDeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OtherDeviceImportConverter" /> class.
    /// </summary>
    /// <param name="localSolutionGraph">The local solution graph.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The failsafe service.</param>
    /// <param name="accessoryTypeService">The accessory service.</param>
    /// <param name="deviceFactoryService">The device factory service.</param>
    /// <param name="automationProject">The automation project.</param>
    /// <param name="deviceTypeId">The device type ID.</param>
    public OtherDeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        Aml.Apc.Common.Interface.IAutomationProject automationProject,
        string deviceTypeId) :
        base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    { }

    /// <summary>
    /// Adds racks with items.
    /// </summary>
    /// <param name="automationDevice">The automation device.</param>
    /// <param name="tstDevice">The TST device.</param>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Stop early if the device is not a GSD device
        if (!AutomationMlStructureHelper.IsGsdDevice(automationDevice))
            return;

        // Set GSD settings as device properties
        SetGsdDeviceTypeIdentifier(tstDevice, automationDevice);

        // First device item is a module rack
        IDeviceItem? deviceItem = automationDevice.Elements
            .OfType<IDeviceItem>()
            .FirstOrDefault();

        // A GSD device without any device item has no rack, so nothing beyond the device type
        // identifier is stored.
        if (deviceItem is null)
            return;

        // Set GSD settings as device properties
        SetGsdRackTypeIdentifier(tstDevice, deviceItem);

        // Get head module if available
        IDeviceItem? headModule = TryGetHeadModule(deviceItem.Elements.OfType<IDeviceItem>().ToList());

        // Without a head module carrying a type identifier there is nothing to hang interfaces on,
        // so the rack identifier stays set but no article is created.
        if (headModule is null)
            return;

        // The rack is present, but its slots must be added manually, hence the creation of a dummy rack.
        const string dummyRackId = "TST_0000028";
        // The rack article is created from the head module element, not the rack element, because
        // the head module holds the communication interfaces used below.
        Article rack = CreateArticle(headModule, dummyRackId);

        // Set GSD settings as device properties
        SetGsdHeadModuleTypeIdentifier(tstDevice, headModule);
        // Name and type name are written even when empty, unlike the identifiers, which are
        // skipped when null or empty.
        SetGsdHeadModuleName(tstDevice, headModule);
        SetGsdHeadModuleTypeName(tstDevice, headModule);

        IEnumerable<ICommunicationInterface> headModuleInterfaces = headModule.Elements.OfType<ICommunicationInterface>();
        // Only interfaces directly under the head module are used; interfaces on other rack items
        // are not imported.
        BuildNetworkInterfacesAndPorts(tstDevice, headModuleInterfaces, rack);
    }

    /// <summary>
    /// Sets the GSD device type identifier.
    /// </summary>
    /// <param name="tstDevice">The TST device.</param>
    /// <param name="automationDevice">The automation device.</param>
    private static void SetGsdDeviceTypeIdentifier(Device tstDevice, IDevice automationDevice)
    {
        // An empty or missing identifier leaves the property unset rather than writing an empty
        // value.
        string? typeIdentifier = automationDevice.TypeIdentifier;
        if (string.IsNullOrEmpty(typeIdentifier))
            return;

        AutomationMlStructureHelper.SetAutomationMlGsdDeviceTypeIdentifierProperty(tstDevice, typeIdentifier);
    }

    /// <summary>
    /// Sets the GSD head module name.
    /// </summary>
    /// <param name="tstDevice">The TST device.</param>
    /// <param name="headModule">The head module.</param>
    private static void SetGsdHeadModuleName(Device tstDevice, IDeviceItem headModule)
    {
        tstDevice.SetProperty("AutomationMlGsdHeadModuleName", headModule.Name);
    }

    /// <summary>
    /// Sets the GSD head module type identifier.
    /// </summary>
    /// <param name="tstDevice">The TST device.</param>
    /// <param name="headModule">The head module.</param>
    private static void SetGsdHeadModuleTypeIdentifier(Device tstDevice, IDeviceItem headModule)
    {
        // Skipped when empty so an earlier value is never overwritten with nothing.
        string typeIdentifier = headModule.TypeIdentifier;
        if (string.IsNullOrEmpty(typeIdentifier))
            return;

        AutomationMlStructureHelper.SetAutomationMlGsdHeadModuleIdentifierProperty(tstDevice, typeIdentifier);
    }

    /// <summary>
    /// Sets the GSD head module type name.
    /// </summary>
    /// <param name="tstDevice">The TST device.</param>
    /// <param name="headModule">The head module.</param>
    private static void SetGsdHeadModuleTypeName(Device tstDevice, IDeviceItem headModule)
    {
        tstDevice.SetProperty("AutomationMlGsdHeadModuleTypeName", headModule.TypeName);
    }

    /// <summary>
    /// Sets the GSD rack type identifier.
    /// </summary>
    /// <param name="tstDevice">The TST device.</param>
    /// <param name="rackElement">The rack element.</param>
    private static void SetGsdRackTypeIdentifier(Device tstDevice, IDeviceItem? rackElement)
    {
        // Accepts a null rack element and then sets nothing.
        string? typeIdentifier = rackElement?.TypeIdentifier;
        if (string.IsNullOrEmpty(typeIdentifier))
            return;

        AutomationMlStructureHelper.SetAutomationMlGsdRackTypeIdentifierProperty(tstDevice, typeIdentifier);
    }

    /// <summary>
    /// Tries the get head module.
    /// </summary>
    /// <param name="rackElements">The rack elements.</param>
    private static IDeviceItem? TryGetHeadModule(IEnumerable<IDeviceItem> rackElements)
    {
        // The first item typed "HeadModule" with a non-empty type identifier wins; later head
        // modules are ignored, and null is returned when none qualify.
        return rackElements
            .FirstOrDefault(item => !string.IsNullOrEmpty(item.TypeIdentifier) && item.DeviceItemType == "HeadModule");
    }
}
