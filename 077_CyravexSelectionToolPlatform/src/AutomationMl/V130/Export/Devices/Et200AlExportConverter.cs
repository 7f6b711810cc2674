/*
 * Builds the AutomationML device items for an ET200AL station: one rack item holding the modules
 * of the device's first rack, plus the modules of any further racks. Further racks are joined to
 * it through generated "ET-Con" connection receiver items and port-to-port internal links.
 * GetRackDeviceItems starts the work. GetRackWithModules calls the lazy iterator
 * CreateRackModuleItems once per rack, then wires the ports with ConnectModules and
 * ConnectModuleToEtConn. Every module item is built by CreateModuleItem, which adds its
 * communication interfaces (AddModuleIoSystem) and a "RackExtension" interface. The first module
 * of the main rack later has that interface removed again.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices
{
    /// <summary>
    /// The converter class for generating Et200Al AutomationMl file.
    /// </summary>
    internal class Et200AlExportConverter : ExportConverterBase
    {
        /// <summary>
        /// Used both as the name of the extension interfaces created here and as the name
        /// RemoveRackExtension searches for, so the two must stay equal.
        /// </summary>
        private const string RackExtension = "RackExtension";

        /// <summary>
        /// Initializes a new instance of the <see cref="Et200AlExportConverter"/> class.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="productService">The product service.</param>
        /// <param name="equipmentIdentifierService">The equipment identifier service.</param>
        /// <param name="state">The export state.</param>
        public Et200AlExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
        {
        }

        /// <inheritdoc />
        protected override bool StoreChannelsInContainerObject
        {
            get
            {
                // Always true for this converter, so the base class's channel handling takes its
                // container-object path for every ET200AL module.
                return true;
            }
        }

        ///<inheritdoc />
        protected override void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module, Identifiable? overwriteIdentifiableForId = null)
        {
            // One communication interface is built per network interface of the module; a module
            // with none gets no interface.
            var networkInterfaces = GetNetworkInterfaces(module);

            foreach (var networkInterface in networkInterfaces)
            {
                // The optional identifiable replaces the source of the interface ID, letting
                // callers force a specific ID.
                var commInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface, overwriteIdentifiableForId);
                commInterface.AddCommunicationPropertyValues(networkInterface, module);
                // Ports and IO systems are collected in a copy of the element list and written
                // back through AddElements at the end of the iteration.
                var elements = commInterface.Elements.ToList();
                AddPorts(elements, networkInterface);
                // Depends only on the device, so the result is the same on every iteration.
                var isIoController = IoControllerHelper.IsIoController(SolutionGraph, ProductService, device);
                var isMaster = ExportConverterBase.IsNetworkInterfaceMaster(networkInterface);
                var isConnected = IsNetworkInterfaceConnected(networkInterface);

                // A logical endpoint is created only for plain devices, i.e. when the device is
                // not an IO controller and this interface is not a master.
                if (!isIoController && !isMaster)
                {
                    CreateCommunicationInterfaceLogicalEndpoint(commInterface);
                }

                AddNode(moduleItem, elements, networkInterface);

                // A Profinet IO system is written only for a controller whose interface is
                // connected; an unconnected controller gets just its node.
                if (isIoController && isConnected)
                {
                    AddProfinetIoSystem(elements, networkInterface);
                }

                // Profibus IO systems need three conditions: master role, the "Profibus" network
                // type (exact string match) and a connection.
                if (isMaster && networkInterface.NetworkType == "Profibus" && isConnected)
                {
                    AddProfibusIoSystem(elements, networkInterface);
                }

                commInterface.AddElements(elements);
                moduleItem.AddElement(commInterface);
            }
        }

        /// <summary>
        ///  Overrides certain elements in DeviceItemType ET200AL.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="communicationInterface">The communication interface.</param>
        /// <param name="device">The device.</param>
        /// <param name="module">The slot module.</param>
        public void AddSpecialEt200AlProperties(IProductService productService, ICommunicationInterface communicationInterface, Device device, Module module)
        {
            // Public so it can be applied to interfaces built outside this class; it turns a
            // communication interface into the station's head entry.
            communicationInterface.TypeName = AutomationMlAttributesHelper.GetEncodingModuleName(productService, module.Mlfb);

            // Only IM modules are marked as "HeadModule"; other modules keep whatever
            // DeviceItemType the interface already had.
            if (AutomationMlStructureHelper.IsImModule(productService, module))
            {
                communicationInterface.DeviceItemType = "HeadModule";
            }

            // Position 0, not built-in, named after the device: the interface stands in for the
            // whole device rather than a slot.
            communicationInterface.PositionNumber = 0;
            communicationInterface.BuiltIn = false;
            communicationInterface.Name = device.Name;
            communicationInterface.SetEquipmentIdentifierAttributes(this.EquipmentIdentifierService, module);
            communicationInterface.SetTypeIdentifier(module, productService);
        }

        /// <summary>
        /// Chains the module items of one extension rack. The connection receiver links to the
        /// first module, then each module links to the next one. All links are stored on the rack
        /// item.
        /// </summary>
        private void ConnectModules(List<IDeviceItem> modules, IDeviceItem rackItem, IDeviceItem connectionReceiver)
        {
            // Connection from ET_Conn to first module
            var firstModuleItem = modules.FirstOrDefault();
            // With an empty list firstModuleItem is null, and ConnectModuleToEtConn returns
            // without adding a link.
            ConnectModuleToEtConn(rackItem, connectionReceiver, firstModuleItem);

            // Internal links between modules
            for (var i = 0; i < modules.Count - 1; i++)
            {
                // For modules A, B, C this makes two links: A's last port without internal links
                // to B's first such port, then B's last free port to C's first.
                var commInterface1 = modules[i].Elements.OfType<ICommunicationInterface>().FirstOrDefault();
                // Taking the last free port on the left side and the first on the right side uses
                // separate ports for the incoming and outgoing link of a module.
                var commPort1 = commInterface1?.Elements.OfType<ICommunicationPort>().LastOrDefault(p => !p.InternalLinks.Any());
                if (commPort1 != null)
                {
                    // If either module has no interface or no free port, that pair is skipped and
                    // the chain has a gap there.
                    var commInterface2 = modules[i + 1].Elements.OfType<ICommunicationInterface>().FirstOrDefault();
                    var commPort2 = commInterface2?.Elements.OfType<ICommunicationPort>().FirstOrDefault(p => !p.InternalLinks.Any());
                    if (commPort2 != null)
                    {
                        var internalLink = AutomationMlFactory.CreateInternalLink(commPort1.ID, commPort2.ID, "CommunicationPortInterface");
                        rackItem.AddLink(internalLink);
                    }
                }
            }
        }

        private void ConnectModuleToEtConn(IDeviceItem rackItem, IDeviceItem connectionReceiver, IDeviceItem? module)
        {
            // The module's first port without internal links is used; its first communication
            // interface is assumed to carry the ports.
            var modulePort = module?.Elements.OfType<ICommunicationInterface>().FirstOrDefault()?.Elements
                .OfType<ICommunicationPort>().FirstOrDefault(p => !p.InternalLinks.Any());

            // Nothing is linked when the module is null, has no interface or has no free port.
            if (modulePort == null)
            {
                return;
            }

            // The receiver's first port is taken regardless of existing links, because
            // CreateEtConnectionReceiver gives it exactly one port.
            var etConnectionPort = connectionReceiver.Elements.OfType<ICommunicationInterface>().FirstOrDefault()?.Elements
                .OfType<ICommunicationPort>().FirstOrDefault();
            if (etConnectionPort != null)
            {
                var internalLink = AutomationMlFactory.CreateInternalLink(etConnectionPort.ID, modulePort.ID, "CommunicationPortInterface");
                rackItem.AddLink(internalLink);
            }
        }

        /// <summary>
        /// Builds the receiver for rack index rackNumber. For index 1 it is named "ET-Con_2", with
        /// a single port labelled "X31".
        /// </summary>
        private IDeviceItem CreateEtConnectionReceiver(int rackNumber, IDeviceItem? firstModule, int positionNumber)
        {
            var name = $"ET-Con_{rackNumber + 1}";
            var connector = AutomationMlFactory.CreateDeviceItem(name, true, positionNumber);
            if (firstModule != null)
            {
                // The type identifier comes from the main rack's first module item when one
                // exists; otherwise the receiver keeps the factory default.
                connector.CopyTypeIdentifier(firstModule, true);
            }

            // A built-in child device item with the same name sits at position 1 inside the
            // connector.
            var connectorCar = AutomationMlFactory.CreateDeviceItem(name, true, 1);
            connector.AddElement(connectorCar);

            var etConInterface = AutomationMlFactory.CreateCommunicationInterface(RackExtension);
            etConInterface.Type = "ET-Con";
            etConInterface.BuiltIn = true;
            etConInterface.PositionNumber = 1;
            // Runs exactly once, so the interface always carries one port numbered 1.
            for (var i = 0; i < 1; i++)
            {
                var communicationPort = AutomationMlFactory.CreatePort($"X{30 + rackNumber}", i + 1);
                etConInterface.AddElement(communicationPort);
            }

            connector.AddElement(etConInterface);

            return connector;
        }

        /// <inheritdoc />
        protected override IDeviceItem CreateModuleItem(Device device, Article article)
        {
            // Builds one module entry: module attributes, head-module attributes when applicable,
            // communication interfaces and, for Module articles only, channels plus a
            // RackExtension interface.
            var item = AutomationMlFactory.CreateDeviceItem(article.Name);
            AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, item, EquipmentIdentifierService, article);

            if (AutomationMlStructureHelper.IsHeadModule(ProductService, article))
            {
                AutomationMlAttributesHelper.AddHeadModulePropertyValues(ProductService, device, item, article);
            }

            // Called without an ID override, so the interface IDs come from the network interfaces
            // themselves.
            AddModuleIoSystem(device, item, article);

            // Articles that are not Module instances get neither channels nor a rack extension
            // interface.
            if (article is Module module)
            {
                AddChannels(item, module);
                var rackExtension = CreateRackExtensions(module);
                item.AddElement(rackExtension);
            }

            return item;
        }

        /// <summary>
        /// Builds the "ET-Con" extension interface: ports from the module's own network interfaces,
        /// plus two fixed ports "Port_1"/"X30" and "Port_2"/"X31" when the product belongs to
        /// device type "ET200_AL".
        /// </summary>
        private ICommunicationInterface CreateRackExtensions(Module tstModule)
        {
            var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(RackExtension);
            communicationInterface.BuiltIn = true;
            communicationInterface.PositionNumber = 1;
            communicationInterface.Type = "ET-Con";
            var elements = communicationInterface.Elements.ToList();
            // Unlike GetNetworkInterfaces, this takes the interfaces directly attached to the
            // module in the solution graph.
            var networkInterfaces = tstModule.GetNetworkInterfacesDirect(SolutionGraph);

            foreach (var networkInterface in networkInterfaces)
            {
                AddPorts(elements, networkInterface);
            }

            if (ProductService.IsMemberOfDeviceType(tstModule.Mlfb, "ET200_AL"))
            {
                var rackExtPort1 = AutomationMlFactory.CreatePort("Port_1", 1);
                rackExtPort1.Label = "X30";
                elements.Add(rackExtPort1);
                rackExtPort1 = AutomationMlFactory.CreatePort("Port_2", 2);
                rackExtPort1.Label = "X31";
                elements.Add(rackExtPort1);
                communicationInterface.ReplaceElements(elements);
            }

            // Runs in both branches, so the collected ports are written even when the product is
            // not an ET200_AL type.
            communicationInterface.ReplaceElements(elements);

            return communicationInterface;
        }

        /// <inheritdoc />
        protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack, bool withConnectionReceiver)
        {
            // Because this is an iterator, the null check and everything below run only when the
            // caller enumerates the result.
            if (rack == null)
            {
                yield break;
            }

            var firstModule = true;
            // Hidden slots are skipped, and so are slots with nothing plugged in (below).
            var modules = rack.GetSlots(SolutionGraph).Where(s => s.Visible);
            foreach (var slot in modules)
            {
                var module = slot.PluggedModule(SolutionGraph);
                if (module == null)
                {
                    continue;
                }

                var moduleItem = CreateModuleItem(device, module);
                // Only the first plugged module is special; every later module item is yielded as
                // built.
                if (firstModule)
                {
                    // A non-IM first module stays a normal module item, with an extra
                    // "ET-Connection Receiver" child when the rack has extension racks.
                    if (!AutomationMlStructureHelper.IsImModule(ProductService, module))
                    {
                        AddEtConnectionReceiver(withConnectionReceiver, moduleItem);
                        yield return moduleItem;
                    }
                    else
                    {
                        var networkInterfaces = this.GetNetworkInterfaces(module);

                        // This single order number is exported as IO device items built by
                        // GetIoDevice. Other IM modules become communication interfaces from
                        // GetCommunicationInterfaces. The IM module item built above is not
                        // yielded in either case.
                        if (module.Mlfb == "6ES7157-1AB00-0AB0")
                        {
                            var deviceItems = this.GetIoDevice(device, networkInterfaces, module).ToList();

                            for (int i = 0; i < deviceItems.Count; i++)
                            {
                                // Each IO device gets a built-in body item at position 0, numbered
                                // from 0 in enumeration order ("IO-Device_0", "IO-Device_1", ...).
                                var deviceBody = AutomationMlFactory.CreateDeviceItem($"IO-Device_{i}", true, 0);
                                deviceItems[i].AddElement(deviceBody);
                                yield return deviceItems[i];
                            }
                        }
                        else
                        {
                            foreach (var deviceItem in this.GetCommunicationInterfaces(device, networkInterfaces, module))
                            {
                                yield return deviceItem;
                            }
                        }
                    }

                    firstModule = false;
                }
                else
                {
                    yield return moduleItem;
                }

                // Accessories are added to moduleItem even when that item itself was not yielded
                // (IM first module).
                AddAccessories(device, module, moduleItem);
            }
        }

        /// <summary>
        /// Yields one IO device item per network interface, each carrying a single communication
        /// interface with ports, a logical endpoint and a network node.
        /// </summary>
        private IEnumerable<IDeviceItem> GetIoDevice(Device device, IEnumerable<NetworkInterface> networkInterfaces, Module module)
        {
            foreach (var networkInterface in networkInterfaces)
            {
                // Named after the device, not the module, with position 0 and the fixed firmware
                // text "V1.0".
                var ioDevice = AutomationMlFactory.CreateDeviceItem(device.Name, false, 0);
                ioDevice.FirmwareVersion = "V1.0";
                ioDevice.TypeName = AutomationMlAttributesHelper.GetEncodingModuleName(ProductService, module.Mlfb);

                if (AutomationMlStructureHelper.IsImModule(ProductService, module))
                {
                    ioDevice.DeviceItemType = "HeadModule";
                }

                ioDevice.SetTypeIdentifier(module, ProductService);
                var commInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface);
                commInterface.AddCommunicationPropertyValues(networkInterface, module);
                var elements = commInterface.Elements.ToList();
                AddPorts(elements, networkInterface);
                commInterface.ReplaceElements(elements);
                CreateCommunicationInterfaceLogicalEndpoint(commInterface);
                var node = AutomationMlFactory.CreateNode(networkInterface.Name, networkInterface.NetworkType, networkInterface.Address, networkInterface.SubnetMask);
                // The node's ID is stored on the network interface under "AutomationMlNodeId",
                // tying the model interface to the exported node.
                networkInterface.SetProperty("AutomationMlNodeId", node.ID, true);
                commInterface.AddElement(node);
                ioDevice.AddElement(commInterface);
                yield return ioDevice;
            }
        }

        /// <summary>
        /// The receiver goes after the highest existing child position: with children at 1 and 2 it
        /// is placed at 3, and with no children at 1.
        /// </summary>
        private void AddEtConnectionReceiver(bool withConnectionReceiver, IDeviceItem moduleItem)
        {
            var items = moduleItem.Elements.OfType<IDeviceItem>().ToList();
            var maxValue = items.Any() ? items.Max(e => e.PositionNumber) : 0;
            if (withConnectionReceiver)
            {
                var etConnectionReceiver = AutomationMlFactory.CreateDeviceItem("ET-Connection Receiver", true, maxValue + 1);
                moduleItem.AddElement(etConnectionReceiver);
            }
        }

        /// <summary>
        /// Yields one communication interface per network interface, each with its node, then
        /// overrides name, position and type data through AddSpecialEt200AlProperties.
        /// </summary>
        private IEnumerable<IDeviceItem> GetCommunicationInterfaces(Device device, IEnumerable<NetworkInterface> networkInterfaces, Module module)
        {
            foreach (var networkInterface in networkInterfaces)
            {
                var comInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface);
                var node = AutomationMlFactory.CreateNode(networkInterface.Name, networkInterface.NetworkType, networkInterface.Address, networkInterface.SubnetMask);
                networkInterface.SetProperty("AutomationMlNodeId", node.ID, true);
                comInterface.AddElement(node);

                this.AddSpecialEt200AlProperties(ProductService, comInterface, device, module);

                yield return comInterface;
            }
        }

        /// <inheritdoc />
        protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
        {
            // Collects every rack of the device in article order; the first is the main rack and
            // all others are extension racks.
            var slaveRacks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph).ToList();
            var items = new List<IDeviceItem>();

            if (slaveRacks.Any())
            {
                // At most one item is returned: the whole station becomes a single rack item, and
                // no item at all when the device has no rack.
                var rackWithModules = GetRackWithModules(device, slaveRacks.First(), slaveRacks.Skip(1));
                items.Add(rackWithModules);
            }

            return items;
        }

        private IDeviceItem GetRackWithModules(Device device, Rack rack, IEnumerable<Rack> extensionRacks)
        {
            // The main rack is always "Rack_0" at index 0, with its type identifier and type name
            // fixed to the ET200AL rack.
            var item = AutomationMlFactory.CreateDeviceItem("Rack_0");
            AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, rack.Mlfb, 0, item);
            item.TypeIdentifier = "System:Rack.ET200AL";
            item.TypeName = "Rack";
            var extRacks = extensionRacks.ToList();
            var etConnectionReceivers = new List<IDeviceItem>();
            // Connection receivers are requested on the first module only when extension racks
            // exist; ToList forces the lazy iterator to run here.
            var modules = CreateRackModuleItems(device, rack, extRacks.Any()).ToList();
            // The first item of the main rack loses its RackExtension interface; later modules
            // keep theirs.
            this.RemoveRackExtension(modules.FirstOrDefault());
            item.ReplaceElements(modules);

            if (extRacks.Any())
            {
                // One receiver more than there are extension racks is created: receivers 0 to n-1
                // serve the extension racks, and receiver n serves the main rack's last module.
                for (var i = 0; i < extRacks.Count + 1; i++)
                {
                    // Positions step by 18 with the first moved from 0 to 1: for two extension
                    // racks the receivers sit at positions 1, 18 and 36.
                    var position = i * 18;

                    if (position == 0)
                    {
                        position = 1;
                    }

                    // Index i sets both the name suffix (i + 1) and the port label (X30 + i) of
                    // the receiver.
                    var connectionReceiver = CreateEtConnectionReceiver(i, modules.FirstOrDefault(), position);
                    item.AddElement(connectionReceiver);
                    etConnectionReceivers.Add(connectionReceiver);
                }

                for (var i = 0; i < extRacks.Count; i++)
                {
                    var rack1 = extRacks[i];
                    var extensionRackItems = CreateRackModuleItems(device, rack1, true).ToList();

                    item.AddElements(extensionRackItems);

                    // Extension rack i is chained from receiver i, matching the order in which the
                    // racks were returned.
                    ConnectModules(extensionRackItems, item, etConnectionReceivers[i]);
                }
            }

            // Non-empty only when extension racks exist, so a single-rack station gets no receiver
            // link.
            if (etConnectionReceivers.Any())
            {
                // The last receiver links to the main rack's last module item; it stays unlinked
                // when that item has no free port.
                ConnectModuleToEtConn(item, etConnectionReceivers.Last(), modules.LastOrDefault());
            }

            return item;
        }

        /// <summary>
        /// Looks up the RackExtension interface by name on the given item and removes it; a null
        /// item is ignored.
        /// </summary>
        private void RemoveRackExtension(IDeviceItem? item)
        {
            var rackExtension = item?.Elements.OfType<ICommunicationInterface>().FirstOrDefault(e => e.Name == RackExtension);

            if (item is not null)
            {
                item.RemoveElement(rackExtension);
            }
        }
    }
}
