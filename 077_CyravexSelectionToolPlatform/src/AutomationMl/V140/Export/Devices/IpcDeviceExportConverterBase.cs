/*
 * Shared base for industrial PC device converters. It fills a device item's type, position and
 * firmware attributes, and it builds one interface item per network interface, each with its
 * communication interface and ports. Subclasses supply the type name, identifier, firmware lookup
 * and interface item through the abstract members. AddAttributes asks GetTypeName first and only
 * then looks up the identifier and firmware. AddIpcNetwork puts Profinet interfaces first and
 * numbers the interfaces consecutively from the given start position, while CreateIpcPorts writes
 * each new port ID back onto its model port.
 */
#nullable enable
using System;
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

internal abstract class IpcDeviceExportConverterBase : DefaultDeviceExportConverter
{
    /// <summary>
    /// Character that GetExportableDeviceName removes from device names.
    /// </summary>
    private const string Inch = "“";

    protected IpcDeviceExportConverterBase(ISolutionGraph solutionGraph, IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
        { }

    protected void AddAttributes(IDeviceItem deviceItem, Device device, int positionNumber)
    {
        var typeName = GetTypeName(device);
        // With no type name the item is left untouched, so no type, position, identifier or
        // firmware is set.
        if (String.IsNullOrEmpty(typeName))
        {
            return;
        }

        var typeIdentifier = GetIdentifier(device, typeName);
        var firmware = GetFirmwareVersion(typeName, typeIdentifier, typeName);

        // TypeName takes the device's DeviceTypeId, not the string from GetTypeName, which only
        // drives the identifier and firmware lookups.
        deviceItem.TypeName = device.DeviceTypeId;
        deviceItem.PositionNumber = positionNumber;
        deviceItem.BuiltIn = false;
        deviceItem.TypeIdentifier = typeIdentifier;
        // An empty firmware result leaves whatever FirmwareVersion the item already had.
        if (!String.IsNullOrEmpty(firmware))
        {
            deviceItem.FirmwareVersion = firmware;
        }
    }

    protected void AddIpcNetwork(IDeviceItem moduleItem, IEnumerable<NetworkInterface> networkInterfaces, int positionStart)
    {
        // Interfaces are sorted by name and then Profinet ones are moved ahead. For example, A
        // (Ethernet), B (Profinet) and C (Profibus) with positionStart 2 become B at 2, A at 3 and
        // C at 4.
        foreach (var networkInterface in ProfiNetFirst(networkInterfaces.OrderBy(p => p.Name)).ToList())
        {
            var interfaceItem = CreateInterfaceDeviceItem(networkInterface, positionStart);

            var communicationInterface = AutomationMlFactory.CreateCommunicationInterfaceForIpcWithNewId(networkInterface);

            if (networkInterface.NetworkType == "Profibus")
            {
                communicationInterface.Label = string.Empty;
            }

            // ToList runs the lazy CreateIpcPorts once, so port IDs are written back a single time
            // and the same port objects reach AddNode and the communication interface.
            var ports = CreateIpcPorts(networkInterface).ToList<Cyravex.Aml.Apc.Common.Interface.IModelBase>();

            AddNode(interfaceItem, ports, networkInterface);

            // Profibus interfaces get an empty label and hand their ports only to AddNode, not to
            // the communication interface.
            if (networkInterface.NetworkType != "Profibus")
            {
                communicationInterface.ReplaceElements(ports);
            }

            interfaceItem.ReplaceElements(communicationInterface.Yield().ToArray());
            moduleItem.AddElement(interfaceItem);
            positionStart++;
        }
    }

    private static IEnumerable<NetworkInterface> ProfiNetFirst(IOrderedEnumerable<NetworkInterface> interfaces)
    {
        var allInterfaces = interfaces.ToList();
        var profiNetInterfaces = allInterfaces.Where(@interface => @interface.NetworkType == "Profinet").ToList();
        var remainingInterfaces = allInterfaces.Except(profiNetInterfaces);
        // Union keeps the Profinet list first and drops duplicates, so name order is preserved
        // inside each group.
        return profiNetInterfaces.Union(remainingInterfaces);
    }

    protected IEnumerable<ICommunicationPort> CreateIpcPorts(NetworkInterface networkInterface)
    {
        // Connectors are visited in Id order, and only those whose port belongs to an Ethernet or
        // Profinet interface are exported.
        var children = SolutionGraph.GetChildren(networkInterface, false).OfType<IConnector>();

        foreach (var child in children.OrderBy(p => p.Id))
        {
            var port = GetPort(child);
            if (null == port || port.NetworkInterface.NetworkType != "Ethernet" && port.NetworkInterface.NetworkType != "Profinet")
            {
                continue;
            }

            var ipcPort = AutomationMlFactory.CreateIpcPort(port);
            // Records the generated AML ID on the model port. Because this method is an iterator,
            // that happens only as the sequence is enumerated.
            AutomationMlStructureHelper.SetAutomationMlPortIdProperty(port, ipcPort.ID);
            yield return ipcPort;
        }
    }

    protected static string? GetExportableDeviceName(Device device)
    {
        if (!device.Name.Contains(Inch))
        {
            return device.Name;
        }

        // Only the Inch character is removed, and the rest of the name stays as it is.
        return device.Name.Replace(Inch, String.Empty);
    }

    protected abstract IDeviceItem CreateInterfaceDeviceItem(NetworkInterface networkInterface, int positionStart);
    protected abstract string? GetFirmwareVersion(string value, string identifier, string typeName);
    private string? GetIdentifier(Device device, string typeName)
    {
        if (typeName == "IndustrialThinClients")
        {
            // Industrial thin clients use the Mlfb of their first module, giving for example
            // OrderNumber: followed by that Mlfb. Without a module they fall back to the type-name
            // lookup below.
            var thinClient = SolutionGraph.GetModules(device).FirstOrDefault();
            if (thinClient != null)
            {
                return $"OrderNumber:{thinClient.Mlfb}";
            }
        }

        return GetIdentifier(typeName);
    }

    protected abstract string? GetIdentifier(string typeName);

    protected abstract string? GetTypeName(Device device);
}
