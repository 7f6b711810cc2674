/*
 * Builds the AutomationML device tree for a thin client: one rack item that holds a single device
 * item, whose children are its network interfaces and then its accessories. The device item gets
 * its attributes, network interfaces, equipment identifiers and accessories, in that order, before
 * it is added to the rack, which is returned as a one-element sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class ThinClientDeviceExportConverter : IpcDeviceExportConverterBase
{
    /// <summary>
    /// The device sits in slot 1 of a rack at slot 0, and interface numbering also starts here, so
    /// the first interface becomes X1 with IE1 and Port_1.
    /// </summary>
    private const int PositionNumber = 1;

    public ThinClientDeviceExportConverter(
        ISolutionGraph solutionGraph,
        IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    private void AddItcNetwork(IDeviceItem moduleItem, IEnumerable<NetworkInterface> networkInterfaces, int positionStart)
    {
        // Interfaces are sorted by name, then Profinet ones are moved ahead. With Ethernet "A" and
        // Profinet "B", B gets position 1 and A gets position 2.
        foreach (var networkInterface in ProfiNetFirst(networkInterfaces.OrderBy(p => p.Name)).ToList())
        {
            var itc = CreateInterfaceDeviceItem(networkInterface, positionStart);
            // The node and the port take the same number as their communication interface.
            itc.ReplaceElements(CreateIeAndPort(networkInterface, positionStart));
            moduleItem.AddElement(itc);
            positionStart++;
        }
    }
    /// <summary>
    /// The rack is the outer container at position 0 and is not marked built-in, unlike the
    /// interfaces.
    /// </summary>
    private static void AddRackAttributes(IDeviceItem rack)
    {
        rack.TypeIdentifier = "System:Rack.ThinClient";
        rack.BuiltIn = false;
        rack.PositionNumber = 0;
    }

    private IEnumerable<IModelBase> CreateIeAndPort(NetworkInterface networkInterface, int positionStart)
    {
        var readOnlyList = new List<IModelBase>();
        var interfaceElement = AutomationMlFactory.CreateNode($"IE{positionStart}", networkInterface.NetworkType,
            networkInterface.Address, networkInterface.SubnetMask);
        var communicationPort = AutomationMlFactory.CreatePort((string) $"Port_{positionStart}", positionStart);
        communicationPort.Label = (string) $"P{positionStart}";
        readOnlyList.Add(interfaceElement);
        readOnlyList.Add(communicationPort);
        // Stores the new node's ID on the network interface, so the element created here can be
        // found from that interface.
        networkInterface.SetProperty("AutomationMlNodeId", interfaceElement.ID, true);
        return readOnlyList;
    }

    protected override IDeviceItem CreateInterfaceDeviceItem(NetworkInterface networkInterface, int positionStart)
    {
        var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface);
        communicationInterface.Label = (string) $"X{positionStart}";
        communicationInterface.Name = networkInterface.Name;
        communicationInterface.PositionNumber = positionStart;
        communicationInterface.BuiltIn = true;
        return communicationInterface;
    }

    /// <summary>
    /// The value and identifier arguments are not used. The firmware comes only from the type-name
    /// mapping, and the identifier below comes from the same entry.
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
        var supportName = GetExportableDeviceName(device);

        var rack = AutomationMlFactory.CreateDeviceItem(supportName);
        AddRackAttributes(rack);

        var deviceMember = AutomationMlFactory.CreateDeviceItem(supportName);
        AddAttributes(deviceMember, device, PositionNumber);
        AddItcNetwork(deviceMember, GetNetworkInterfaces(device), PositionNumber);
        deviceMember.SetEquipmentIdentifierAttributes(EquipmentIdentifierService, device);
        AddAccessories(device, deviceMember);

        rack.AddElement(deviceMember);
        // Wraps the single rack as a sequence.
        return rack.Yield();
    }

    protected override string GetTypeName(Device device) => device.DeviceTypeId;

    private static IEnumerable<NetworkInterface> ProfiNetFirst(IOrderedEnumerable<NetworkInterface> interfaces)
    {
        // OrderByDescending is stable, so each group keeps its name order, and true sorts before
        // false.
        return interfaces.OrderByDescending(ni => ni.NetworkType == "Profinet");
    }

    private void AddAccessories(Device device, IDeviceItem deviceItem)
    {
        // Accessories are attached under the device item, not under the rack.
        foreach (var accessory in SolutionGraph.GetAccessories(device))
        {
            var accessoryItem = CreateModuleItem(device, accessory);
            deviceItem.AddElement(accessoryItem);
        }
    }
}
