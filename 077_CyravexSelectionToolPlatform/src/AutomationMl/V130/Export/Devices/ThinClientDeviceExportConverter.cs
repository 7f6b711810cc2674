/*
 * Exports a thin client as one rack holding one module item at position 1. The module item carries
 * the device's network interfaces, numbered upward from that same position because the device has
 * no slots, plus the equipment identifier attributes and one item per accessory. Each interface
 * becomes a communication interface with a node and a port that share its number, and the node's
 * ID is written back onto the network interface. Identifier and firmware come from a mapping table
 * keyed by type name, and GetTypeName supplies the device type ID.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class ThinClientDeviceExportConverter : IpcDeviceExportConverterBase
{
    private const int PositionNumber = 1;

    public ThinClientDeviceExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {}

    private void AddItcNetwork(IDeviceItem moduleItem, IEnumerable<NetworkInterface> networkInterfaces, int positionStart)
    {
        // Interfaces are sorted by name, then Profinet ones are moved to the front; LINQ ordering
        // is stable, so name order holds within each group. Example: "B" (Profinet) and "A" get 1
        // and 2.
        foreach (var networkInterface in ProfiNetFirst(networkInterfaces.OrderBy(p => { return p.Name; })).ToList())
        {
            var communicationInterface = CreateInterfaceDeviceItem(networkInterface, positionStart);
            communicationInterface.ReplaceElements(CreateIeAndPort(networkInterface, positionStart));

            moduleItem.AddElement(communicationInterface);

            // Each following interface takes the next number, so starting at 1 gives labels X1, X2
            // and nodes IE1, IE2.
            positionStart ++;
        }
    }

    private static void AddRackAttributes(IDeviceItem rack)
    {
        rack.TypeIdentifier = "System:Rack.ThinClient";
        rack.BuiltIn = false;
        rack.PositionNumber = 0;
    }

    private IEnumerable<IModelBase> CreateIeAndPort(NetworkInterface networkInterface, int positionStart)
    {
        var returnObjects = new List<IModelBase>();

        var node = AutomationMlFactory.CreateNode($"IE{positionStart}", networkInterface.NetworkType, networkInterface.Address, networkInterface.SubnetMask);
        var port = AutomationMlFactory.CreatePort($"Port_{positionStart}", positionStart);
        port.Label = $"P{positionStart}";

        returnObjects.Add(node);
        returnObjects.Add(port);
        // Writes the new node's ID onto the network interface under "AutomationMlNodeId", so the
        // model object keeps a link to its exported node.
        networkInterface.SetProperty("AutomationMlNodeId", node.ID);

        return returnObjects;
    }

    protected override IDeviceItem CreateInterfaceDeviceItem(NetworkInterface networkInterface, int positionStart)
    {
        var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface);
        communicationInterface.Label = $"X{positionStart}";
        communicationInterface.Name = networkInterface.Name;
        communicationInterface.PositionNumber = positionStart;
        communicationInterface.BuiltIn = true;

        return communicationInterface;
    }

    /// <summary>
    /// Both lookups use only typeName, with Item1 as the identifier and Item2 as the firmware
    /// version; the other parameters are ignored.
    /// </summary>
    protected override string GetFirmwareVersion(string value, string identifier, string typeName)
    {
        return AutomationMlMappings.ThinClientMappings.GetKeyValue(typeName).Item2;
    }

    protected override string GetIdentifier(string typeName)
    {
        return AutomationMlMappings.ThinClientMappings.GetKeyValue(typeName).Item1;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var exportableDeviceName = GetExportableDeviceName(device);
        var rackItem = AutomationMlFactory.CreateDeviceItem(exportableDeviceName);
        AddRackAttributes(rackItem);

        var moduleItem = AutomationMlFactory.CreateDeviceItem(exportableDeviceName);
        AddAttributes(moduleItem, device, PositionNumber);
        AddItcNetwork(moduleItem, GetNetworkInterfaces(device), PositionNumber); // There are no slots, so the item nr is used to also identify the interface
        moduleItem.SetEquipmentIdentifierAttributes(EquipmentIdentifierService, device);

        // Accessories go inside the module item rather than the rack, and no position number is
        // set for them here.
        AddAccessories(device, moduleItem);

        rackItem.AddElement(moduleItem);

        return rackItem.Yield();
    }

    protected override string GetTypeName(Device device)
    {
        return device.DeviceTypeId;
    }

    private IEnumerable<NetworkInterface> ProfiNetFirst(IOrderedEnumerable<NetworkInterface> interfaces)
    {
        // Get all profinet interfaces first and order them by name
        return interfaces.OrderByDescending(ni => { return ni.NetworkType == "Profinet"; });
    }

    /// <summary>
    /// Appends one module item per accessory, in the order the solution graph returns them.
    /// </summary>
    private void AddAccessories(Device device, IDeviceItem deviceItem)
    {
        var accessories = SolutionGraph.GetAccessories(device);
        foreach (var accessory in accessories)
        {
            var moduleItem = CreateModuleItem(device, accessory);
            deviceItem.AddElement(moduleItem);
        }
    }
}
