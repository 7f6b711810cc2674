/*
 * Exports an IPC device's network interfaces as AutomationML device items, while derived
 * converters supply the type name, identifier, firmware version and interface items. AddIpcNetwork
 * sorts the interfaces by name with Profinet moved first. It builds one interface item per
 * interface at consecutive positions and fills each with a communication interface whose ports
 * come from CreateIpcPorts. CreateIpcPorts renames model ports to a "P<n>" form as a side effect
 * and stores each exported port ID back on the model port.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using static Cyravex.Business.SelectionTool.Model.Module;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

abstract class Ipc427EDeviceExportConverterBase : DefaultDeviceExportConverter
{
  private const string Zoll = "“";
  /// <summary>
  /// Matched unanchored, so any name containing "P" followed by digits, such as "P1" or "XP12",
  /// counts as already in port form.
  /// </summary>
  private const string PortNamePattern = @"[P]\d+"; // bspw. "P1"
  private const string BasePortName = "P{0}";

  protected abstract IDeviceItem CreateInterfaceDeviceItem(NetworkInterface networkInterface, int positionStart);

  protected abstract string GetFirmwareVersion(string value, string identifier, string typeName);

  protected abstract string GetIdentifier(string typeName);

  protected abstract string GetTypeName(Device device);

  protected Ipc427EDeviceExportConverterBase(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
    : base(solutionGraph, productService, equipmentIdentifierService, state)
  {
  }

  /// <summary>
  /// Leaves the item unchanged when the derived type name is null or empty. TypeName takes the
  /// device type ID rather than the derived type name, and an empty firmware version keeps whatever
  /// the item already holds.
  /// </summary>
  protected void AddAttributes(IDeviceItem deviceItem, Device device, int positionNumber)
  {
    var typeName = GetTypeName(device);
    if (string.IsNullOrEmpty(typeName))
    {
      return;
    }

    var identifier = GetIdentifier(typeName);
    var firmwareVersion = GetFirmwareVersion(typeName, identifier, typeName);
    deviceItem.TypeName = device.DeviceTypeId;
    deviceItem.PositionNumber = positionNumber;
    deviceItem.BuiltIn = false;
    deviceItem.TypeIdentifier = identifier;
    if (!string.IsNullOrEmpty(firmwareVersion))
    {
      deviceItem.FirmwareVersion = firmwareVersion;
    }
  }

  protected void AddIpcNetwork(Device device, IDeviceItem moduleItem, IEnumerable<NetworkInterface> networkInterfaces, int positionStart)
  {
    // Sorting by name first means ProfiNetFirst keeps name order inside both the Profinet group
    // and the rest.
    foreach (var networkInterface in ProfiNetFirst(networkInterfaces.OrderBy(p => p.Name)).ToList())
    {
      var interfaceDeviceItem = CreateInterfaceDeviceItem(networkInterface, positionStart);
      var communicationInterface = AutomationMlFactory.CreateCommunicationInterfaceForIpcWithNewId(networkInterface);
      if (networkInterface.NetworkType == NetworkTypes.Profibus)
      {
        communicationInterface.Label = string.Empty;
      }

      // Profibus labels were emptied above; other labels are shortened, so "Profinet_1" becomes
      // "X1".
      communicationInterface.Label = communicationInterface.Label.Replace("Profinet_", "X");
      var ports = CreateIpcPorts(networkInterface).ToList<Cyravex.Aml.Apc.Common.Interface.IModelBase>();

      AddNode(interfaceDeviceItem, ports, networkInterface);
      // Profibus ports still reach AddNode, but only non-Profibus interfaces get the ports
      // attached to their communication interface.
      if (networkInterface.NetworkType != NetworkTypes.Profibus)
      {
        communicationInterface.ReplaceElements(ports);
      }

      interfaceDeviceItem.ReplaceElements(EnumerableExtensions.Yield(communicationInterface).ToArray());

      moduleItem.AddElement(interfaceDeviceItem);
      // positionStart is a by-value copy, so interfaces get positions n, n+1, … without changing
      // the caller's value.
      positionStart++;
    }
  }

  protected IEnumerable<ICommunicationPort> CreateIpcPorts(NetworkInterface networkInterface)
  {
    var connectors = SolutionGraph.GetChildren(networkInterface).OfType<IConnector>();
    // Ordering by connector ID gives a stable port order; connectors that yield no port are
    // skipped.
    foreach (var connector in connectors.OrderBy(p => p.Id))
    {
      var port = GetPort(connector);
      if (port == null)
      {
        continue;
      }

      if (port.NetworkInterface.NetworkType == NetworkTypes.Ethernet ||
          port.NetworkInterface.NetworkType == NetworkTypes.Profinet)
      {
        // Ports named "5" or "6" are left out, on top of the rule that only Ethernet and Profinet
        // ports are exported.
        if (port.Name == "6" || port.Name == "5")
        {
          continue;
        }

        // Overwrites the model port's own name, so the new name stays on the Port after export.
        port.Name = GetPortName(port);
        var communicationPort = AutomationMlFactory.CreateIpcPort(port);
        // Stores the generated AutomationML ID on the model port so it can be linked to the
        // exported port.
        AutomationMlStructureHelper.SetAutomationMlPortIdProperty(port, communicationPort.ID);
        yield return communicationPort;
      }
    }
  }

  /// <summary>
  /// Removes every left curly double quote from the name; names without it are returned as they
  /// are.
  /// </summary>
  protected static string GetExportableDeviceName(Device device)
    => device.Name.Contains(Zoll) ? device.Name.Replace(Zoll, string.Empty) : device.Name;

  /// <summary>
  /// Example: a port named "2" with Sort 1 becomes "P2"; with Sort null, Sort + 1 is null and the
  /// result is "P1".
  /// </summary>
  private string GetPortName(Port port) => Regex.IsMatch(port.Name, PortNamePattern)
    ? port.Name
    : string.Format(BasePortName, port.Sort + 1 ?? 1);

  /// <summary>
  /// Example: Ethernet "A", Profinet "B" and Profibus "C" come back as B, A, C; Except and Union
  /// also drop duplicate entries.
  /// </summary>
  private IEnumerable<NetworkInterface> ProfiNetFirst(IOrderedEnumerable<NetworkInterface> interfaces)
  {
    var interfacesAsList = interfaces.ToList();
    var profiNetInterfaces = interfacesAsList.Where(@interface => @interface.NetworkType == NetworkTypes.Profinet).ToList();
    var others = interfacesAsList.Except(profiNetInterfaces);

    return profiNetInterfaces.Union(others);
  }
}
