/*
 * Converts IPC-style devices into AutomationML device items, filling in type attributes and
 * building one interface container per network interface together with its communication ports.
 * The subclass supplies the type name, identifier, firmware version and interface container.
 * AddIpcNetwork orders the interfaces so Profinet comes first, and each one takes the next
 * position number. CreateIpcPorts renames the model ports in place and stores each new
 * AutomationML port ID back on its port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices
{
    abstract class Ipc427EDeviceExportConverterBase : DefaultDeviceExportConverter
    {
        protected Ipc427EDeviceExportConverterBase(ISolutionGraph solutionGraph,
            IProductService productService,
            IEquipmentIdentifierService equipmentIdentifierService,
            ExportState state)
            : base(solutionGraph, productService, equipmentIdentifierService, state)
        {
        }

        protected abstract IDeviceItem CreateInterfaceDeviceItem(NetworkInterface networkInterface, int positionStart);
        protected abstract string GetFirmwareVersion(string value, string identifier, string typeName);
        protected abstract string GetIdentifier(string typeName);
        protected abstract string GetTypeName(Device device);

        /// <summary>
        /// If the type name is null or empty, this returns before touching the item. TypeName comes
        /// from DeviceTypeId rather than the resolved type name, and FirmwareVersion is only
        /// overwritten when a non-empty value is found.
        /// </summary>
        protected void AddAttributes(IDeviceItem deviceItem, Device device, int positionNumber)
        {
            var typeName = GetTypeName(device);
            if (String.IsNullOrEmpty(typeName))
                return;

            var identifier = GetIdentifier(typeName);
            var firmware = GetFirmwareVersion(typeName, identifier, typeName);

            deviceItem.TypeName = device.DeviceTypeId;
            deviceItem.PositionNumber = positionNumber;
            deviceItem.BuiltIn = false;
            deviceItem.TypeIdentifier = identifier;
            if (!String.IsNullOrEmpty(firmware))
                deviceItem.FirmwareVersion = firmware;
        }

        /// <summary>
        /// Positions are assigned in iteration order: with positionStart 3 and interfaces Profinet
        /// "B", Ethernet "A", the Profinet one gets 3 and the Ethernet one gets 4.
        /// </summary>
        protected void AddIpcNetwork(
            Device device,
            IDeviceItem moduleItem,
            IEnumerable<NetworkInterface> networkInterfaces,
            int positionStart)
        {
            foreach (var @interface in ProfiNetFirst(networkInterfaces
                .OrderBy(p => p.Name))
                .ToList())
            {
                var ipcInterfaceContainer = CreateInterfaceDeviceItem(@interface, positionStart);

                var ipcInterface = AutomationMlFactory.CreateCommunicationInterfaceForIpcWithNewId(@interface);
                if (@interface.NetworkType == "Profibus")
                {
                    ipcInterface.Label = string.Empty;
                }
                // The replacement turns a label like "Profinet_1" into "X1". Profibus labels are
                // already empty at this point, so nothing changes for them.
                ipcInterface.Label = ipcInterface.Label.Replace("Profinet_",
                    "X");

                // ToList runs the lazy port iterator once, so the port renaming and ID storing
                // happen here, before AddNode and ReplaceElements see the list.
                var ipcPorts = CreateIpcPorts(@interface).ToList<IModelBase>();

                AddNode(ipcInterfaceContainer, ipcPorts, @interface);
                // AddNode still receives the ports for Profibus interfaces, but only other
                // interface types get them as child elements.
                if (@interface.NetworkType != "Profibus")
                {
                    ipcInterface.ReplaceElements(ipcPorts);
                }

                ipcInterfaceContainer.ReplaceElements(new[] { ipcInterface });
                moduleItem.AddElement(ipcInterfaceContainer);

                positionStart++;
            }
        }

        /// <summary>
        /// This is a lazy iterator ordered by connector Id, and nothing runs until it is
        /// enumerated. It skips connectors with no port, ports whose network type is not Ethernet
        /// or Profinet, and ports named "5" or "6".
        /// </summary>
        protected IEnumerable<ICommunicationPort> CreateIpcPorts(NetworkInterface networkInterface)
        {
            var connectors = SolutionGraph
                .GetChildren(networkInterface)
                .OfType<IConnector>();

            foreach (var portConnector in connectors.OrderBy(p => p.Id))
            {
                var port = GetPort(portConnector);
                if (null == port || port.NetworkInterface.NetworkType != "Ethernet" &&
                    port.NetworkInterface.NetworkType != "Profinet")
                    continue;

                if (port.Name is "6" or "5")
                    continue;

                port.Name = GetPortName(port);
                var ipcPort = AutomationMlFactory.CreateIpcPort(port);
                port.SetAutomationMlPortIdProperty(ipcPort.ID);

                yield return ipcPort;
            }
        }


        /// <summary>
        /// Removes every occurrence of the Inch character from the name, for example a device named
        /// 15“ becomes 15.
        /// </summary>
        protected static string GetExportableDeviceName(Device device)
        {
            if (!device.Name.Contains(Inch)) return device.Name;
            return device.Name.Replace(Inch, String.Empty);
        }

        /// <summary>
        /// The result keeps the name order inside each group: all Profinet interfaces come first,
        /// then the rest. Union and Except also drop duplicate entries.
        /// </summary>
        static IEnumerable<NetworkInterface> ProfiNetFirst(IOrderedEnumerable<NetworkInterface> interfaces)
        {
            var interfaceNames = interfaces.ToList();
            var profinetInterfaces = interfaceNames.Where(@interface => @interface.NetworkType == "Profinet").ToList();
            var profibusInterfaces = interfaceNames.Except(profinetInterfaces);
            return profinetInterfaces.Union(profibusInterfaces);
        }

        /// <summary>
        /// The pattern is unanchored, so any name containing P followed by a digit, such as "P2" or
        /// "XP12", is kept unchanged. Otherwise a port with no Sort becomes "P1", and one with Sort
        /// 2 becomes "P3".
        /// </summary>
        private string GetPortName(Port port)
        {
            if (Regex.IsMatch(port.Name, PortNamePattern)) return port.Name;
            return string.Format(BasePortName, port.Sort is null ? 1 : 
                                                                   port.Sort is null ? default(int?) : 
                                                                                       port.Sort + 1);
        }

        const string Inch = "“";

        const string PortNamePattern = @"[P]\d+";
        const string BasePortName = "P{0}";
    }
}
