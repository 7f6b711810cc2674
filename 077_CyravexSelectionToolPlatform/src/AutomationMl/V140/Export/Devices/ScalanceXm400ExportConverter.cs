/*
 * Converts a SCALANCE XM400 device from the solution graph into AutomationML device items for
 * export, building on the shared SCALANCE base converter. GetRackDeviceItems wraps every rack
 * module that has an order in one pseudo rack, numbering the modules 1, 2, … in order. Each module
 * gets one slot item per rack slot and internal links from those slots to communication ports with
 * the same position number. Modules in the extender article group also get a virtual communication
 * interface, extender slots and their own links. AddPorts builds port proxies for a network
 * interface and writes each proxy's ID onto the matching connector port.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices
{
    using Cyravex.Aml.Apc.Common.Extensions;
    using Cyravex.Aml.Apc.Common.Interface;
    using Cyravex.Aml.Apc.V140.Interface;
    using Cyravex.Base.Locale;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model.Network;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Collections;
    using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
    using System.Collections.Generic;
    using System.Linq;

    internal class ScalanceXm400ExportConverter : ScalanceExportConverterBase
    {
        private const string PseudoRackName = "Rack";
        private const string CommunicationInterfaceLabel = "X1";
        private const string DefaultPortName = "RJ45 1000mbit";
        /// <summary>
        /// Type identifier given to slot items whose slot has no plugged module.
        /// </summary>
        private const string DefaultPortTypeIdentifier = "System:Port.Scalance/Comboport_MAU";
        private const string ExtenderInterfaceName = "SCALANCE interface_1";
        private const string ExtenderCommunicationInterfaceName = "VirtualInterface_1";
        /// <summary>
        /// Base name for internal links; the suffix counts the links already on the module item.
        /// </summary>
        private const string InternalLinkName = "Link To ProxyPort";

        /// <summary>
        /// Supplies the current culture when article texts are read for names.
        /// </summary>
        private readonly ILocaleAppComponent _localeAppComponent;

        public ScalanceXm400ExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ILocaleAppComponent localeAppComponent, ExportState state)
            : base(solutionGraph, productService, equipmentIdentifierService, state)
        {
            _localeAppComponent = localeAppComponent;
        }

        protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
        {
            var pseudoRack = CreatePseudoRackDeviceItem(device);

            var modules = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph).ToList();
            foreach (var module in modules)
            {
                var moduleItem = CreateModuleItem(device, module);
                // Taken before the module is added, so the first module gets 1 and the second gets
                // 2; the extender steps reuse this number in their port names.
                moduleItem.PositionNumber = pseudoRack.Elements.Count() + 1;

                // Slots must exist before linking, because links pair slot items with ports by
                // PositionNumber.
                AddSlots(moduleItem, module);
                AddInternalLinks(moduleItem);

                // Extender parts are added after the module's own links, so those links cover only
                // the original slots; extender links are made separately over the newly added
                // elements.
                if (IsExtenderModule(module))
                {
                    CreateExtenderDeviceItem(moduleItem, module, moduleItem.PositionNumber);
                }

                pseudoRack.AddElement(moduleItem);
            }

            // One pseudo rack is returned even when the device has no modules.
            return pseudoRack.Yield();
        }

        protected override void AddPorts(ICollection<IModelBase> communicationInterfaceElements, NetworkInterface networkInterface)
        {
            var rack = NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface);
            // Without a rack article for this interface, no ports are added.
            if (rack == null)
            {
                return;
            }

            var ports = new List<IDeviceItem>();
            var connectors = SolutionGraph.GetChildren(networkInterface).OfType<IConnector>().ToList();
            var slots = rack.GetSlotsOutgoing(SolutionGraph).ToList();

            // Only ports on Ethernet or Profinet interfaces whose names start with "P" and end
            // with "R" are exported.
            foreach (var filteredPort in rack.GetPorts(SolutionGraph).Where(p => p.NetworkInterface.NetworkType is "Ethernet" or "Profinet" && p.Name.StartsWith("P") && p.Name.EndsWith("R")))
            {
                // A slot with the same name as the port overrides it; the last CreatePortProxy
                // argument flags whether such a slot was found.
                var slotOverridingPort = slots.FirstOrDefault(x => x.Name == filteredPort.Name);
                var portNumber = ParsePositionNumber(filteredPort.Name);

                // Passing the growing ports list lets repeated module names be numbered 1, 2, …
                // within this call.
                var portProxy = AutomationMlFactory.CreatePortProxy(
                    GetPortName(portNumber, slotOverridingPort, ports),
                    GetPortLabel(portNumber), portNumber, slotOverridingPort != null);
                ports.Add(portProxy);

                // The connector port with the same Id as the filtered port takes the proxy's ID as
                // its AutomationML port id.
                var connectorPort = connectors.Select(GetPort).FirstOrDefault(port => port != null && filteredPort.Id == port.Id);
                if (connectorPort != null)
                {
                    connectorPort.SetAutomationMlPortIdProperty(portProxy.ID);
                }
            }

            // Proxies are added only after the loop, so the name numbering counts only proxies
            // built in this call.
            ports.ForEach(communicationInterfaceElements.Add);
        }

        protected override void AdjustCommunicationInterface(ICommunicationInterface amlInterface, NetworkInterface tstInterface)
        {
            // The position is fixed at 1, whatever the network interface is.
            amlInterface.PositionNumber = 1;
        }

        private void AddSlots(IDeviceItem rackItem, Rack rack)
        {
            // Slots are added only when the module item already holds a communication interface;
            // otherwise the method returns without adding any.
            var communicationInterface = rackItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault();
            if (communicationInterface == null)
            {
                return;
            }

            var slots = rack.GetSlots(SolutionGraph, false).ToList();
            var rackSlots = new List<IDeviceItem>();

            foreach (var slot in slots)
            {
                var module = slot.PluggedModule(SolutionGraph);
                var positionNumber = ParsePositionNumber(slot.Name);

                if (null == module)
                {
                    // For example, an empty slot at position 2 becomes "RJ45 1000mbit_2" with the
                    // default port type identifier.
                    var rackSlot = CreateSlot($"{DefaultPortName}_{positionNumber}", positionNumber, DefaultPortTypeIdentifier, false, DefaultPortName, true);
                    rackSlots.Add(rackSlot);
                }
                else
                {
                    var moduleName = ProductService.GetArticleText(module.Mlfb, _localeAppComponent.CurrentCulture);
                    // An occupied slot is named after the module's article text plus a count, and
                    // is typed by its order number.
                    var moduleSlot = CreateSlot(
                        GetModuleNameIncremented(module.Mlfb, rackSlots),
                        positionNumber,
                        "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(module.Mlfb),
                        false,
                        moduleName,
                        true);
                    rackSlots.Add(moduleSlot);
                }
            }

            // Added in one batch after the loop; the incremented names count only the slots in
            // rackSlots, not elements already on the item.
            rackItem.AddElements(rackSlots);
        }

        private IDeviceItem CreatePseudoRackDeviceItem(Device device)
        {
            var rack = AutomationMlFactory.CreateDeviceItem(PseudoRackName);
            AutomationMlAttributesHelper.AddRackPropertyValues(0, rack);
            // The type identifier is set from the device first; if the device has an unplugged
            // rack, the call for that rack runs last.
            ChangeRackTypeIdentifier(device, rack);

            var firstRack = device.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault();
            if (null == firstRack)
            {
                return rack;
            }

            ChangeRackTypeIdentifier(firstRack, rack);
            return rack;
        }

        private void CreateExtenderDeviceItem(IDeviceItem rackItem, Rack rack, int rackNumber)
        {
            // This snapshot lets Except return only what the extender steps added, so linking
            // finds the virtual interface rather than the module's first interface.
            var existingElements = rackItem.Elements.ToList();
            AddExtenderCommunicationInterface(rackItem, rack, rackNumber);
            AddExtenderRackSlots(rack, rackNumber, rackItem);
            var addedElements = rackItem.Elements.Except(existingElements).ToList();
            AddInternalLinks(rackItem, addedElements);
        }

        private void AddExtenderCommunicationInterface(IDeviceItem rackItem, Rack rack, int rackNumber)
        {
            var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(ExtenderCommunicationInterfaceName);
            communicationInterface.PositionNumber = 0;
            communicationInterface.BuiltIn = true;
            communicationInterface.Label = CommunicationInterfaceLabel;

            // Proxies for occupied slots are made first, so the port step skips positions they
            // already hold.
            AddExtenderCommunicationInterfaceSlots(communicationInterface, rack, rackNumber);
            AddExtenderCommunicationInterfacePorts(communicationInterface, rack, rackNumber);

            // Added only if it got at least one element; otherwise the later linking finds no
            // interface among the added elements and makes no links.
            if (communicationInterface.Elements.Any())
            {
                rackItem.AddElement(communicationInterface);
            }

            // This built-in item at position 0 is always added, even when the virtual interface is
            // not.
            var extenderDeviceItem = AutomationMlFactory.CreateDeviceItem(ExtenderInterfaceName);
            extenderDeviceItem.PositionNumber = 0;
            extenderDeviceItem.BuiltIn = true;
            rackItem.AddElement(extenderDeviceItem);
        }

        private void AddExtenderCommunicationInterfaceSlots(ICommunicationInterface communicationInterface, Rack rack, int rackNumber)
        {
            var slots = rack.GetSlots(SolutionGraph, false).ToList();
            foreach (var slot in slots)
            {
                var module = slot.PluggedModule(SolutionGraph);

                if (null == module)
                {
                    continue;
                }

                var positionNumber = ParsePositionNumber(slot.Name);
                // For example, on rack 2 a module whose slot name parses to 4 gets a proxy named
                // "Port_2_4" and labelled "P4R".
                var port = AutomationMlFactory.CreatePortProxy(GetExtenderPortName(rackNumber, positionNumber), GetPortLabel(positionNumber), positionNumber, true);
                communicationInterface.AddElement(port);
            }
        }

        private void AddExtenderCommunicationInterfacePorts(ICommunicationInterface communicationInterface, Rack rack, int rackNumber)
        {
            var exitingPorts = communicationInterface.Elements.OfType<ICommunicationPort>().ToList();
            var ports = rack.GetPorts(SolutionGraph).ToList();
            foreach (var rackPort in ports)
            {
                var positionNumber = ParsePositionNumber(rackPort.Name);
                // Only ICommunicationPort elements already on the interface are checked, compared
                // by position number.
                if (exitingPorts.Any(x => x.PositionNumber == positionNumber))
                {
                    continue;
                }

                var port = AutomationMlFactory.CreatePort(GetExtenderPortName(rackNumber, positionNumber), positionNumber);
                port.Label = GetPortLabel(positionNumber);
                communicationInterface.AddElement(port);
            }
        }

        private void AddExtenderRackSlots(Rack rack, int rackNumber, IDeviceItem rackItem)
        {
            var slots = rack.GetSlots(SolutionGraph, false).ToList();
            for (var i = 0; i < slots.Count; i++)
            {
                var module = slots[i].PluggedModule(SolutionGraph);

                if (null == module)
                {
                    continue;
                }

                // The position is the slot's index plus one, counting empty slots, not a number
                // parsed from the slot name; for example, an occupied third slot gets 3.
                var positionNumber = i + 1;
                var rackSlot = AutomationMlFactory.CreateDeviceItem(GetExtenderPortName(rackNumber, positionNumber), true);
                rackSlot.PositionNumber = positionNumber;
                rackSlot.TypeIdentifier = "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(module.Mlfb);
                rackSlot.BuiltIn = false;
                rackSlot.TypeName = ProductService.GetArticleText(module.Mlfb, _localeAppComponent.CurrentCulture);
                rackItem.AddElement(rackSlot);
            }
        }

        private void AddInternalLinks(IDeviceItem rackItem)
        {
            // Links over every element of the item.
            AddInternalLinks(rackItem, rackItem.Elements);
        }

        private void AddInternalLinks(IDeviceItem rackItem, IEnumerable<object> elements)
        {
            var communicationInterface = elements.OfType<ICommunicationInterface>().FirstOrDefault();

            if (communicationInterface == null)
            {
                return;
            }

            // Every device item that is not an interface can be linked, including the built-in
            // extender item at position 0.
            var rackDeviceItems = elements.OfType<IDeviceItem>().Where(x => x is not ICommunicationInterface).ToList();
            var communicationPorts = communicationInterface.Elements.OfType<ICommunicationPort>().ToList();

            foreach (var rackPort in rackDeviceItems)
            {
                // The first port with an equal PositionNumber is used; an item without a match
                // gets no link.
                var communicationPort = communicationPorts.FirstOrDefault(x => x.PositionNumber == rackPort.PositionNumber);
                if (communicationPort != null)
                {
                    // The suffix is the link count on rackItem plus one, so numbering continues
                    // across both calls; after three module links, the first extender link is
                    // "Link To ProxyPort_4".
                    var internalLink = AutomationMlFactory.CreateInternalLink(rackPort.ID, communicationPort.ID, "CommunicationPortProxyInterface", $"{InternalLinkName}_{rackItem.InternalLinks.Count() + 1}");
                    rackItem.AddLink(internalLink);
                }
            }
        }

        private IDeviceItem CreateSlot(string name, int positionNumber, string typeIdentifier, bool builtIn, string typeName, bool isExternal)
        {
            var slot = AutomationMlFactory.CreateDeviceItem(name, isExternal);
            slot.PositionNumber = positionNumber;
            slot.TypeIdentifier = typeIdentifier;
            slot.BuiltIn = builtIn;
            slot.TypeName = typeName;
            return slot;
        }

        private string GetPortName(int positionNumber, Slot? slotOverridingPort, List<IDeviceItem> elements)
        {
            // With no overriding slot, or an empty one, the default name with the position is
            // used.
            var module = slotOverridingPort?.PluggedModule(SolutionGraph);
            if (module != null)
            {
                return GetModuleNameIncremented(module.Mlfb, elements);
            }

            return $"{DefaultPortName}_{positionNumber}";
        }

        private string GetModuleNameIncremented(string mlfb, List<IDeviceItem> elements)
        {
            var moduleName = ProductService.GetArticleText(mlfb, _localeAppComponent.CurrentCulture);
            // If "X_1" and "X_2" exist, this returns "X_3"; StartsWith also counts any other name
            // that begins with the same text.
            return $"{moduleName}_{elements.Count(x => x.Name.StartsWith(moduleName)) + 1}";
        }

        private static string GetExtenderPortName(int rackNumber, int positionNumber)
        {
            // For example, rack 2 and position 3 give "Port_2_3".
            return $"Port_{rackNumber}_{positionNumber}";
        }

        private static string GetPortLabel(int positionNumber)
        {
            // For example, 3 gives "P3R", the same shape as the port names filtered in AddPorts.
            return $"P{positionNumber}R";
        }

        private bool IsExtenderModule(Article article)
        {
            // Membership in the "ExtenderModule" article group decides whether a module gets
            // extender items.
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "ExtenderModule");
        }
    }
}
