/*
 * Turns an ET 200AL device from the solution graph into AutomationML device items. The result is
 * one rack item holding the modules of the device's first rack, ET-Con connection receivers and
 * the modules of any further racks, with internal links chaining their communication ports.
 * GetRackDeviceItems is the entry point: it calls GetRackWithModules, which collects items from
 * the lazy CreateRackModuleItems iterator and then adds receivers and links. Each module item
 * comes from CreateModuleItem, which attaches property values, communication interfaces with ports
 * and nodes, channels and a RackExtension interface. The first module of a rack is handled apart:
 * an IM module is replaced by IO-device or communication interface items, while any other module
 * gets an ET-Connection Receiver child when asked.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using System.Collections;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices
{
    internal class Et200AlExportConverter : ExportConverterBase
    {
        #region Constants

        /// <summary>
        /// Name given to every rack extension interface built here; RemoveRackExtension finds the
        /// interface to drop by this same name, so both uses must stay in step.
        /// </summary>
        private const string RackExtension = "RackExtension";

        #endregion

        #region Constructors

        public Et200AlExportConverter(ISolutionGraph solutionGraph, IProductService productService,
            IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
            : base(solutionGraph, productService, equipmentIdentifierService, state)
        {
        }

        #endregion

        #region Properties

        protected override bool StoreChannelsInContainerObject => true;

        #endregion

        #region Methods

        /// <summary>
        /// Builds one communication interface per network interface of the module and adds it to
        /// moduleItem. overwriteIdentifiableForId is only handed on to the factory that creates the
        /// interface.
        /// </summary>
        protected override void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module,
            Identifiable? overwriteIdentifiableForId = null)
        {
            var interfaces = GetNetworkInterfaces(module);
            foreach (var networkInterface in interfaces)
            {
                var communicationInterface =
                    AutomationMlFactory.CreateCommunicationInterface(networkInterface,
                        overwriteIdentifiableForId);

                AutomationMlAttributesHelper.AddCommunicationPropertyValues(communicationInterface,
                    networkInterface, module);

                // Working list copied from the interface's current elements; ports, node and IO
                // systems go into it and are attached to the interface only at the end of the
                // pass.
                var modelBases = communicationInterface.Elements.ToList();

                AddPorts(modelBases, networkInterface);

                var isIoController =
                    IoControllerHelper.IsIoController(SolutionGraph, ProductService, device);
                var isMasterInterface = IsNetworkInterfaceMaster(networkInterface);
                var isInterfaceConnected = IsNetworkInterfaceConnected(networkInterface);

                // A logical endpoint is created only for interfaces that are neither on an IO
                // controller nor a master; those two cases may get an IO system below instead.
                if (!isIoController && !isMasterInterface)
                {
                    CreateCommunicationInterfaceLogicalEndpoint(communicationInterface);
                }

                AddNode(moduleItem, modelBases, networkInterface);
                // A Profinet IO system is added only when the device is an IO controller and this
                // interface is connected; an unconnected controller interface gets ports and node
                // only.
                if (isIoController && isInterfaceConnected)
                {
                    AddProfinetIoSystem(modelBases, networkInterface);
                }

                // A Profibus IO system needs all three: a master interface, a network type equal
                // to exactly "Profibus" and a connection.
                if (isMasterInterface && networkInterface.NetworkType == "Profibus" && isInterfaceConnected)
                {
                    AddProfibusIoSystem(modelBases, networkInterface);
                }

                communicationInterface.AddElements(modelBases);
                moduleItem.AddElement(communicationInterface);
            }
        }

        /// <summary>
        /// Sets the attributes that let a communication interface be exported at head-module level.
        /// It takes its type name from the encoding of the module's Mlfb and is marked "HeadModule"
        /// for IM modules. It gets position 0, is not built in, and takes the device's name rather
        /// than the module's. GetCommunicationInterfaces calls it for each interface of a first IM
        /// module.
        /// </summary>
        public void AddSpecialEt200AlProperties(IProductService productService,
            ICommunicationInterface communicationInterface,
            Device device, Module module)
        {
            communicationInterface.TypeName =
                AutomationMlAttributesHelper.GetEncodingModuleName(productService, module.Mlfb);
            if (AutomationMlStructureHelper.IsImModule(productService, module))
            {
                communicationInterface.DeviceItemType = "HeadModule";
            }

            communicationInterface.PositionNumber = 0;
            communicationInterface.BuiltIn = false;
            communicationInterface.Name = device.Name;

            AutomationMlAttributesHelper.SetEquipmentIdentifierAttributes(communicationInterface,
                EquipmentIdentifierService, module);
            AutomationMlAttributesHelper.SetTypeIdentifier(communicationInterface, module, productService);
        }

        /// <summary>
        /// Chains the modules of one extension rack, starting at its connection receiver, in list
        /// order, which is slot order. Each link joins the last port without internal links on
        /// module i to the first such port on module i+1. For modules A, B, C the links are
        /// receiver–A, A–B, B–C. A pair is skipped when either module has no communication
        /// interface or no matching port. All links are stored on rackItem.
        /// </summary>
        private void ConnectModules(List<IDeviceItem> modules, IDeviceItem rackItem,
            IDeviceItem connectionReceiver)
        {
            // With an empty list this is null, so ConnectModuleToEtConn adds nothing and the loop
            // below runs zero times.
            var statinaryItem = modules.FirstOrDefault();

            ConnectModuleToEtConn(rackItem, connectionReceiver, statinaryItem);

            for (int i = 0; i < modules.Count - 1; i++)
            {
                // Find the last free communication port of the current module
                ICommunicationPort? sourcePort =
                    modules[i].Elements.OfType<ICommunicationInterface>().FirstOrDefault()?.Elements
                        .OfType<ICommunicationPort>().LastOrDefault(p => !p.InternalLinks.Any());

                if (sourcePort != null)
                {
                    // Find the first free communication port of the next module
                    ICommunicationPort? destinationPort =
                        modules[i + 1].Elements.OfType<ICommunicationInterface>().FirstOrDefault()?.Elements
                            .OfType<ICommunicationPort>().FirstOrDefault(p => !p.InternalLinks.Any());

                    if (destinationPort != null)
                    {
                        var internalLink = AutomationMlFactory.CreateInternalLink(sourcePort.ID,
                            destinationPort.ID, "CommunicationPortInterface");

                        rackItem.AddLink(internalLink);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one link whose source is the first port of the receiver's first communication
        /// interface. Its destination is the first port without internal links on the module's
        /// first communication interface. Nothing is linked when module is null or either port is
        /// missing.
        /// </summary>
        private void ConnectModuleToEtConn(IDeviceItem rackItem, IDeviceItem connectionReceiver, IDeviceItem? module)
        {
            ICommunicationPort? moduleCommunicationPort = module?.Elements
                .OfType<ICommunicationInterface>().FirstOrDefault()?.Elements
                .OfType<ICommunicationPort>()
                .FirstOrDefault(p => !p.InternalLinks.Any());

            if (moduleCommunicationPort != null)
            {
                ICommunicationPort? etConnCommunicationPort = connectionReceiver.Elements
                    .OfType<ICommunicationInterface>().FirstOrDefault()?.Elements
                    .OfType<ICommunicationPort>().FirstOrDefault();
                if (etConnCommunicationPort != null)
                {
                    var internalLink = AutomationMlFactory.CreateInternalLink(etConnCommunicationPort.ID,
                        moduleCommunicationPort.ID, "CommunicationPortInterface");

                    rackItem.AddLink(internalLink);
                }
            }
        }

        /// <summary>
        /// Builds the "ET-Con_n" item for receiver index rackNumber, with n = rackNumber + 1, at
        /// positionNumber in the rack. It holds a built-in child of the same name at position 1 and
        /// a RackExtension interface with one port named by index. Index 0 gives "ET-Con_1" with
        /// port "X30"; index 2 gives "ET-Con_3" with "X32".
        /// </summary>
        private IDeviceItem CreateEtConnectionReceiver(int rackNumber, IDeviceItem firstModule,
            int positionNumber)
        {
            string etConn = $"ET-Con_{rackNumber + 1}";
            var etConnModuleItem = AutomationMlFactory.CreateDeviceItem(etConn, true, positionNumber);
            // GetRackWithModules passes FirstOrDefault here, so when the main rack yields no items
            // no type identifier is copied.
            if (firstModule != null)
            {
                AutomationMlAttributesHelper.CopyTypeIdentifier(etConnModuleItem, firstModule, true);
            }

            var etConnItem = AutomationMlFactory.CreateDeviceItem(etConn, true, 1);
            etConnModuleItem.AddElement(etConnItem);

            var rackExtension = AutomationMlFactory.CreateCommunicationInterface(RackExtension);
            rackExtension.Type = "ET-Con";
            rackExtension.BuiltIn = true;
            rackExtension.PositionNumber = 1;

            // Runs exactly once, so each receiver gets a single port, numbered 1.
            for (int i = 0; i < 1; i++)
            {
                ICommunicationPort port = AutomationMlFactory.CreatePort("X" + (30 + rackNumber), i + 1);
                rackExtension.AddElement(port);
            }

            etConnModuleItem.AddElement(rackExtension);

            return etConnModuleItem;
        }

        /// <summary>
        /// Builds the item for one article: common module properties, head-module properties for
        /// head modules, then communication interfaces via AddModuleIoSystem. Only articles that
        /// are a Module also get channels and a RackExtension interface.
        /// </summary>
        protected override IDeviceItem CreateModuleItem(Device device, Article article)
        {
            var moduleItem = AutomationMlFactory.CreateDeviceItem(article.Name);

            AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, moduleItem,
                EquipmentIdentifierService, article);

            if (AutomationMlStructureHelper.IsHeadModule(ProductService, article))
            {
                AutomationMlAttributesHelper.AddHeadModulePropertyValues(ProductService, device, moduleItem,
                    article);
            }

            AddModuleIoSystem(device, moduleItem, article);

            if (article is Module module)
            {
                AddChannels(moduleItem, module);
                var rackExtension = CreateRackExtensions(module);
                moduleItem.AddElement(rackExtension);
            }

            return moduleItem;
        }

        /// <summary>
        /// Builds a module's RackExtension interface: built in, position 1, type "ET-Con". It holds
        /// ports for each network interface reached directly from the module. Modules whose Mlfb
        /// belongs to device type "ET200_AL" get two more ports after those: Port_1 labelled X30
        /// and Port_2 labelled X31.
        /// </summary>
        private ICommunicationInterface CreateRackExtensions(Module tstModule)
        {
            var rackExtension = AutomationMlFactory.CreateCommunicationInterface(RackExtension);
            rackExtension.BuiltIn = true;
            rackExtension.PositionNumber = 1;
            rackExtension.Type = "ET-Con";

            var modelBases = rackExtension.Elements.ToList();
            foreach (var netInterface in tstModule.GetNetworkInterfacesDirect(SolutionGraph))
            {
                AddPorts(modelBases, netInterface);
            }

            if (ProductService.IsMemberOfDeviceType(tstModule.Mlfb, "ET200_AL"))
            {
                var port = AutomationMlFactory.CreatePort("Port_1", 1);
                port.Label = "X30";
                modelBases.Add(port);

                port = AutomationMlFactory.CreatePort("Port_2", 2);
                port.Label = "X31";
                modelBases.Add(port);

                rackExtension.ReplaceElements(modelBases);
            }

            // Sets the interface's elements to the collected list, with or without the two extra
            // ports.
            rackExtension.ReplaceElements(modelBases);

            return rackExtension;
        }

        /// <summary>
        /// Iterator over the items for the visible slots of one rack, in slot order; a null rack
        /// yields nothing. Because it runs lazily, each module's accessories are added only when
        /// the caller moves past its items, so callers must enumerate to the end, as
        /// GetRackWithModules does with ToList. withConnectionReceiver only matters for a first
        /// module that is not an IM module.
        /// </summary>
        protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack? rack,
            bool withConnectionReceiver)
        {
            if (rack == null)
            {
                yield break;
            }

            // Cleared after the first slot that holds a module, so empty leading slots don't use
            // up the first-module handling.
            bool firstModule = true;

            var trackSlots = rack.GetSlots(SolutionGraph).Where(s => s.Visible);
            foreach (var tstSlot in trackSlots)
            {
                var module = tstSlot.PluggedModule(SolutionGraph);
                if (module != null)
                {
                    // Create module item
                    var moduleItem = CreateModuleItem(device, module);

                    // A non-IM first module is yielded as is. For an IM first module, items built
                    // from its network interfaces are returned instead of the module item.
                    if (firstModule)
                    {
                        if (!AutomationMlStructureHelper.IsImModule(ProductService, module))
                        {
                            AddEtConnectionReceiver(withConnectionReceiver, moduleItem);
                            yield return moduleItem;
                        }
                        else
                        {
                            var networkInterfaces = GetNetworkInterfaces(module);
                            // This order number is exported as one IO-device item per network
                            // interface, each with a built-in "IO-Device_i" child at position 0.
                            // With two interfaces, for example, the children are IO-Device_0 and
                            // IO-Device_1. Every other IM module becomes bare communication
                            // interface items.
                            if (module.Mlfb == "6ES7157-1AB00-0AB0")
                            {
                                var deviceItems = GetIoDevice(device, networkInterfaces, module).ToList();
                                for (var i = 0; i < deviceItems.Count; i++)
                                {
                                    var ioDevice =
                                        AutomationMlFactory.CreateDeviceItem($"IO-Device_{i}", true, 0);
                                    deviceItems[i].AddElement(ioDevice);

                                    yield return deviceItems[i];
                                }
                            }
                            else
                            {
                                foreach (var item in GetCommunicationInterfaces(device, networkInterfaces,
                                             module))
                                {
                                    yield return item;
                                }
                            }
                        }

                        firstModule = false;
                    }
                    else
                    {
                        yield return moduleItem;
                    }

                    // Runs for each plugged module, after all items for that module have been
                    // handed out.
                    AddAccessories(device, module, moduleItem);
                }
            }
        }

        /// <summary>
        /// Lazily builds one IO-device item per network interface, named after the device, with
        /// firmware "V1.0" and the module's encoding type name and type identifier. Each holds a
        /// communication interface with ports, a logical endpoint and a network node.
        /// </summary>
        private IEnumerable<IDeviceItem> GetIoDevice(Device device,
            IEnumerable<NetworkInterface> networkInterfaces, Module module)
        {
            foreach (var networkInterface in networkInterfaces)
            {
                var ioDevice = AutomationMlFactory.CreateDeviceItem(device.Name, false, 0);
                {
                    ioDevice.FirmwareVersion = "V1.0";
                    ioDevice.TypeName =
                        AutomationMlAttributesHelper.GetEncodingModuleName(ProductService, module.Mlfb);
                    if (AutomationMlStructureHelper.IsImModule(ProductService, module))
                    {
                        ioDevice.DeviceItemType = "HeadModule";
                    }

                    AutomationMlAttributesHelper.SetTypeIdentifier(ioDevice, module, ProductService);
                }

                var communicationInterface =
                    AutomationMlFactory.CreateCommunicationInterface(networkInterface);
                AutomationMlAttributesHelper.AddCommunicationPropertyValues(communicationInterface,
                    networkInterface, module);

                var modelBases = communicationInterface.Elements.ToList();
                AddPorts(modelBases, networkInterface);
                communicationInterface.ReplaceElements(modelBases);

                CreateCommunicationInterfaceLogicalEndpoint(communicationInterface);

                var node = AutomationMlFactory.CreateNode(
                    networkInterface.Name,
                    networkInterface.NetworkType,
                    networkInterface.Address, networkInterface.SubnetMask
                );

                // Records the new node's ID on the network interface under "AutomationMlNodeId";
                // GetCommunicationInterfaces does the same.
                networkInterface.SetProperty("AutomationMlNodeId", node.ID, true);
                communicationInterface.AddElement(node);

                ioDevice.AddElement(communicationInterface);

                yield return ioDevice;
            }
        }

        /// <summary>
        /// Appends a built-in "ET-Connection Receiver" one position after the highest position
        /// among the module's child device items, or at 1 when there are none. For children at 0, 1
        /// and 3 it goes to 4. Nothing is added when withConnectionReceiver is false.
        /// </summary>
        private void AddEtConnectionReceiver(bool withConnectionReceiver, IDeviceItem moduleItem)
        {
            var items = moduleItem.Elements.OfType<IDeviceItem>().ToList();
            var nextNumber = items.Any() ? items.Max(e => e.PositionNumber) : 0;

            if (withConnectionReceiver)
            {
                var etConn = AutomationMlFactory.CreateDeviceItem("ET-Connection Receiver", true,
                    nextNumber + 1);
                moduleItem.AddElement(etConn);
            }
        }

        /// <summary>
        /// Lazily yields one communication interface per network interface, holding only a network
        /// node plus the head-module attributes. Unlike GetIoDevice, it adds no ports and no
        /// logical endpoint.
        /// </summary>
        private IEnumerable<IDeviceItem> GetCommunicationInterfaces(Device device,
            IEnumerable<NetworkInterface> networkInterfaces, Module module)
        {
            foreach (var networkInterface in networkInterfaces)
            {
                var communicationInterface =
                    AutomationMlFactory.CreateCommunicationInterface(networkInterface);

                var node = AutomationMlFactory.CreateNode(
                    networkInterface.Name,
                    networkInterface.NetworkType,
                    networkInterface.Address, networkInterface.SubnetMask
                );

                networkInterface.SetProperty("AutomationMlNodeId", node.ID, true);
                communicationInterface.AddElement(node);

                AddSpecialEt200AlProperties(ProductService, communicationInterface, device, module);

                yield return communicationInterface;
            }
        }

        /// <summary>
        /// Returns at most one item: the first rack becomes the main rack item and every further
        /// rack is merged into it as an extension. With no racks the list is empty.
        /// </summary>
        protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
        {
            // The order of this list decides which rack is the main one and which receiver each
            // extension rack links to.
            var tstRacks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph).ToList();
            var items = new List<IDeviceItem>();
            if (tstRacks.Any())
            {
                var rackItem = GetRackWithModules(device, tstRacks.First(), tstRacks.Skip(1));
                items.Add(rackItem);
            }

            return items;
        }

        /// <summary>
        /// Builds "Rack_0" with the main rack's modules. Only when extension racks exist does it
        /// add one receiver per extension rack plus one, the extension modules and the links
        /// between them.
        /// </summary>
        private IDeviceItem GetRackWithModules(Device device, Rack rack, IEnumerable<Rack> extensionRacks)
        {
            var rackItem = AutomationMlFactory.CreateDeviceItem("Rack_0");
            AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, rack.Mlfb, 0, rackItem);
            rackItem.TypeIdentifier = "System:Rack.ET200AL";
            rackItem.TypeName = "Rack";

            var extensionRacksList = extensionRacks.ToList();
            var connectionReceivers = new List<IDeviceItem>();
            // A receiver child is requested for the main rack's first module only when there are
            // extension racks to connect.
            var moduleItems = CreateRackModuleItems(device, rack, extensionRacksList.Any()).ToList();

            // The first item of the main rack loses its RackExtension interface; later items and
            // extension rack items keep theirs.
            RemoveRackExtension(moduleItems.FirstOrDefault());

            // Sets the rack's children to the main rack items; receivers and extension modules are
            // appended after them.
            rackItem.ReplaceElements(moduleItems);

            if (extensionRacksList.Any())
            {
                // Add n+1 connection receivers.
                for (int i = 0; i < extensionRacksList.Count + 1; i++)
                {
                    // Receiver i sits at slot i * 18, except receiver 0, which would land on 0 and
                    // is moved to 1. With two extension racks the three receivers sit at 1, 18 and
                    // 36.
                    var slotPositions = i * 18;
                    if (slotPositions == 0)
                    {
                        slotPositions = 1;
                    }

                    var connection = CreateEtConnectionReceiver(i, moduleItems.FirstOrDefault(), slotPositions);
                    rackItem.AddElement(connection);

                    connectionReceivers.Add(connection);
                }

                // Create items for extension racks and add them to rack item.
                for (int i = 0; i < extensionRacksList.Count; i++)
                {
                    var extensionRack = extensionRacksList[i];
                    // Extension racks are built with withConnectionReceiver true, so a non-IM
                    // first module in them gets its own ET-Connection Receiver child.
                    var extensionModules = CreateRackModuleItems(device, extensionRack, true).ToList();

                    // Extension rack i is chained to receiver i; the extra last receiver is left
                    // for the main rack below.
                    rackItem.AddElements(extensionModules);

                    // Connect rack module to connection receiver
                    ConnectModules(extensionModules, rackItem, connectionReceivers[i]);
                }
            }

            // Connect last module to last connection receiver
            if (connectionReceivers.Any())
            {
                // Reached only when extension racks exist: the last main-rack item is linked to
                // the final receiver, whose index equals the number of extension racks.
                ConnectModuleToEtConn(rackItem, connectionReceivers.Last(), moduleItems.LastOrDefault());
            }

            return rackItem;
        }

        /// <summary>
        /// Removes the first communication interface named RackExtension among the item's direct
        /// children; a null item is left alone.
        /// </summary>
        private void RemoveRackExtension(IDeviceItem? item)
        {
            var rackExtension = item?.Elements.OfType<ICommunicationInterface>()
                .FirstOrDefault(e => e.Name == RackExtension);

            item?.RemoveElement(rackExtension);
        }

        #endregion
    }
}
