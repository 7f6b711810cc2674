/*
 * Exports an IPC device to AutomationML. CreateDevice builds the device and sets its type
 * identifier from the IPC type mapping and the device's first ordered module article.
 * GetRackDeviceItems builds one rack item holding the device's attributes, its network interfaces
 * and any software controller bound to this IPC. Firmware and identifier parsing split type names
 * around the "//Device" marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class Ipc427EDeviceExportConverter : Ipc427EDeviceExportConverterBase
{
    private const string IpcTypeIdentifier = "//Device";
    private const int StartPositionNumber = 100;
    private const int DeviceItemPositionNumber = 0;
    /// <summary>
    /// Created once per converter with the same graph, services and export state, so controller
    /// items are built in the same export context as the IPC.
    /// </summary>
    private readonly S71500SoftwareControllerExportConverter _softwareControllerExportConverter;

    public Ipc427EDeviceExportConverter(
        ISolutionGraph solutionGraph,
        IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
        => _softwareControllerExportConverter = new S71500SoftwareControllerExportConverter(
            solutionGraph,
            productService,
            EquipmentIdentifierService,
            state);

    /// <summary>
    /// Adds nothing when no software controller references this device.
    /// </summary>
    private void AddExistingSoftwareController(Device device, IDeviceItem deviceItem)
    {
        var softwareController = GetSoftwareController(device);
        if (softwareController is null)
        {
            return;
        }

        var softwareControllerDeviceItem = _softwareControllerExportConverter.CreateSoftwareControllerDeviceItem(softwareController);

        deviceItem.AddElement(softwareControllerDeviceItem);
    }

    /// <summary>
    /// A null device throws instead of returning null.
    /// </summary>
    public override IDevice? CreateDevice(Device? device)
    {
        if (device is null)
        {
            throw new AutomationMlException("Device is not set.");
        }

        var automationDevice = AutomationMlFactory.CreateDevice(device);

        AutomationMlAttributesHelper.AddDevicePropertyValues(automationDevice, device.DeviceTypeId);

        // Runs after the property values are added and may leave TypeIdentifier unset.
        SetDeviceTypeIdentifier(automationDevice, device);

        return automationDevice;
    }

    protected override IDeviceItem CreateInterfaceDeviceItem(NetworkInterface networkInterface, int positionStart)
        => AutomationMlFactory.CreateCommunicationInterfaceForIpc(networkInterface, positionStart);

    protected override string? GetFirmwareVersion(string value, string identifier, string typeName)
    {
        // Both the identifier and "//Device" must occur in the text, or Remove throws on index -1.
        // For example, value "A//Device/B" with identifier "A" leaves "//Device/B", then "/B", and
        // returns "/" plus everything after the first character, "/B".
        var restText = value.Remove(value.IndexOf(identifier, StringComparison.Ordinal), identifier.Length);
        if (string.IsNullOrEmpty(restText))
        {
            return null;
        }

        var firmwareVersion = restText.Remove(restText.IndexOf(IpcTypeIdentifier, StringComparison.Ordinal), IpcTypeIdentifier.Length);

        return string.IsNullOrEmpty(firmwareVersion) ? null : $"/{firmwareVersion[1..]}";
    }

    /// <summary>
    /// Keeps the text before the first "//Device", so "A//Device/B" gives "A". The marker must be
    /// present, or Remove throws.
    /// </summary>
    protected override string GetIdentifier(string typeName)
        => typeName.Remove(typeName.IndexOf(IpcTypeIdentifier, StringComparison.Ordinal));

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var name = GetExportableDeviceName(device);
        var deviceItem = AutomationMlFactory.CreateDeviceItem(name);

        AutomationMlAttributesHelper.SetEquipmentIdentifierAttributes(deviceItem, EquipmentIdentifierService, device);


        // The device item sits at position 0 and interfaces are numbered from 100 on.
        AddAttributes(deviceItem, device, DeviceItemPositionNumber);
        AddIpcNetwork(device, deviceItem, GetNetworkInterfaces(device), StartPositionNumber);
        AddExistingSoftwareController(device, deviceItem);

        return deviceItem.Yield();
    }

    /// <summary>
    /// Finds the S7-1500 software controller whose saved user selection names this device's Id as
    /// its existing IPC. Returns null if none does, and SingleOrDefault throws if more than one
    /// does.
    /// </summary>
    [CanBeNull]
    private Device GetSoftwareController(Device device) =>
        SolutionGraph.GetIdentifiables<Device>()
            .Where(p => p.DeviceTypeId == "S7_1500_Software_Controller")
            .SingleOrDefault(controller =>
                UserSelectionPersistenceHelper.GetUserSelections(controller, _ => Enumerable.Empty<KeyValuePair<string, string>>())
                    .Any(p => p.Key == "SoftwareControllerConfigurator.MainPage.ExistingIpc" &&
                        p.Value == device.Id));

    protected override string GetTypeName(Device device)
    {
        // Device types without a mapping get an empty value from FirstOrDefault, so the method
        // returns null.
        var typeName =
            AutomationMlMappings.IpcExportTypes.FirstOrDefault(p => p.Key == device.DeviceTypeId).Value;

        if (string.IsNullOrEmpty(typeName))
        {
            return null;
        }

        // Without an ordered module article there is no article number to fill the mapped type
        // name with, so the result is null.
        var firstArticle = device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph).FirstOrDefault();
        return firstArticle is null
            ? null
            : AutomationMlIpcMlfbExportHelper.CustomizeWildcardMlfb(device.DeviceTypeId, typeName, firstArticle.Mlfb);
    }

    private void SetDeviceTypeIdentifier(IDevice automationDevice, Device device)
    {
        var typeName = GetTypeName(device);

        if (string.IsNullOrEmpty(typeName))
        {
            return;
        }

        automationDevice.TypeIdentifier = typeName;
    }
}
