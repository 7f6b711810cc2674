/*
 * Exports a general IPC device to AutomationML. CreateDevice builds the device element, and
 * GetRackDeviceItems returns one rack item with equipment-identifier attributes, network
 * interfaces and an optional software controller element. GetTypeName derives the type identifier
 * in two steps: it fills the mapped name's wildcard from the first ordered module's Mlfb, then
 * passes the result to AutomationMlIpcTypeIdentifierHelper.BuildTypeIdentifier. GetIdentifier and
 * GetFirmwareVersion split such names at the "//Device" marker. Software controllers that
 * reference this device are rendered by a nested converter sharing the same graph, services and
 * export state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Collections;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

/// <summary>
/// Converter for the <see cref="IpcDeviceExportConverter"/>
/// </summary>
internal class IpcDeviceExportConverter : IpcDeviceExportConverterBase
{
    /// <summary>
    /// Separates the identifier part of a type name from its firmware part.
    /// </summary>
    private const string IpcTypeIdentifier = "//Device";

    /// <summary>
    /// First position number for the interface items added by AddIpcNetwork. The rack item itself
    /// uses 0.
    /// </summary>
    private const int StartPositionNumber = 100;
    private const int DeviceItemPositionNumber = 0;

    /// <summary>
    /// Renders the controller element that gets attached to the rack item.
    /// </summary>
    private readonly S71500SoftwareControllerExportConverter _softwareControllerExportConverter;

    public IpcDeviceExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
        _softwareControllerExportConverter = new S71500SoftwareControllerExportConverter(solutionGraph, productService, EquipmentIdentifierService, state);
    }

    /// <summary>
    /// Nothing is added when no software controller selects this device.
    /// </summary>
    private void AddExistingSoftwareController(Device device, IDeviceItem deviceItem)
    {
        var softwareControllerDevice = GetSoftwareController(device);

        if (null == softwareControllerDevice)
            return;

        var softwareControllerDeviceItem = _softwareControllerExportConverter.CreateSoftwareControllerDeviceItem(softwareControllerDevice);

        deviceItem.AddElement(softwareControllerDeviceItem);
    }

    /// <summary>
    /// A null device raises AutomationMlException. The type identifier is overwritten only when
    /// GetTypeName returns a non-empty name.
    /// </summary>
    public override IDevice CreateDevice(Device device)
    {
        if (null == device)
        {
            throw new AutomationMlException("Device is not set.");
        }

        var automationMlDevice = AutomationMlFactory.CreateDevice(device);

        AutomationMlAttributesHelper.AddDevicePropertyValues(automationMlDevice, device.DeviceTypeId);

        SetDeviceTypeIdentifier(automationMlDevice, device);

        return automationMlDevice;
    }

    protected override IDeviceItem CreateInterfaceDeviceItem(NetworkInterface networkInterface, int positionStart)
    {
        return AutomationMlFactory.CreateCommunicationInterfaceForIpc(networkInterface, positionStart);
    }

    /// <summary>
    /// Both identifier and the marker must occur in value. Tracing "X//Device/V1" with identifier
    /// "X": removing "X" leaves "//Device/V1", and removing the marker leaves "/V1". Skipping one
    /// character and prefixing "/" returns "/V1". A remainder that is empty after either removal
    /// yields null.
    /// </summary>
    protected override string GetFirmwareVersion(string value, string identifier, string typeName)
    {
        var typNameSplitted = value.Remove(value.IndexOf(identifier, StringComparison.Ordinal), identifier.Length);

        if (string.IsNullOrEmpty(typNameSplitted))
        {
            return null;
        }

        var fromIndex = typNameSplitted.IndexOf(IpcTypeIdentifier, StringComparison.Ordinal);

        var firmwareVersion = typNameSplitted.Remove(fromIndex, IpcTypeIdentifier.Length);

        //delete the first /
        return string.IsNullOrEmpty(firmwareVersion) ? null : "/" + firmwareVersion[1..];
    }

    /// <summary>
    /// Cuts at the first marker, so "X//Device/V1" becomes "X". This needs the marker present.
    /// </summary>
    protected override string GetIdentifier(string typeName)
    {
        return typeName.Remove(typeName.IndexOf(IpcTypeIdentifier, StringComparison.Ordinal));
    }

    /// <summary>
    /// The rack item gets attributes at position 0 and interfaces from 100. The software controller
    /// is appended last, after the interfaces.
    /// </summary>
    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var deviceName = GetExportableDeviceName(device);
        var item = AutomationMlFactory.CreateDeviceItem(deviceName);

        AutomationMlAttributesHelper.SetEquipmentIdentifierAttributes(item, EquipmentIdentifierService, device);
        AddAttributes(item, device, DeviceItemPositionNumber);

        AddIpcNetwork(item, GetNetworkInterfaces(device), StartPositionNumber);
        AddExistingSoftwareController(device, item);

        return item.Yield();
    }

    /// <summary>
    /// Matches software controller devices whose user selection names this device as the existing
    /// IPC. More than one match makes SingleOrDefault throw.
    /// </summary>
    private Device GetSoftwareController(Device device)
        => SolutionGraph.GetIdentifiables<Device>()
            .Where(p => p.DeviceTypeId == "S7_1500_Software_Controller")
            .SingleOrDefault(controller => controller.GetUserSelections()
                .Any(p => p.Key == "SoftwareControllerConfigurator.MainPage.ExistingIpc" &&
                          p.Value == device.Id));

    /// <summary>
    /// Yields null if the device type maps to an empty name or the device has no ordered Module.
    /// The wildcard is customized first, and that customized name is then passed to
    /// BuildTypeIdentifier along with the same Mlfb.
    /// </summary>
    protected override string GetTypeName(Device device)
    {
        var unconfiguredName = AutomationMlMappings.IpcExportTypes.FirstOrDefault((p) => p.Key == device.DeviceTypeId).Value;
        if (string.IsNullOrEmpty(unconfiguredName))
            return null;

        var module = device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph).FirstOrDefault();
        if (module == null)
            return null;

        unconfiguredName = AutomationMlIpcMlfbExportHelper.CustomizeWildcardMlfb(device.DeviceTypeId, unconfiguredName, module.Mlfb);

        unconfiguredName = AutomationMlIpcTypeIdentifierHelper.BuildTypeIdentifier(device.DeviceTypeId, unconfiguredName, module.Mlfb);

        return unconfiguredName;
    }

    private void SetDeviceTypeIdentifier(IDevice automationDevice, Device device)
    {
        var typeName = GetTypeName(device);
        if (string.IsNullOrEmpty(typeName))
            return;

        automationDevice.TypeIdentifier = typeName;
    }
}
