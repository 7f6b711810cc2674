/*
 * Exports a modular switch device to AutomationML as one pseudo rack holding an item per rack,
 * followed by items for the modules plugged into each rack. GetRackDeviceItems walks the racks in
 * order and attaches SFP ports from SFP-named slots to each rack's built-in communication
 * interface. It then gathers module items slot by slot through GetModuleDeviceItems. A slot
 * holding a media module gets its own device item with a new built-in interface, whose ports come
 * from the module's SFP slots, or two fixed ports when it has none. AddPorts replaces the
 * inherited port export: it keeps only Ethernet and Profinet ports and writes each generated port
 * ID back onto the matching connector.
 */
using Cyravex.Aml.Apc.V130.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Shared;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.Collections;
using Cyravex.Windows;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices
{
    /// <summary>
    /// Reuses the multi-rack converter's pseudo rack, built-in interface and SFP port helpers, but
    /// replaces its rack walk with one that starts positions at zero and appends per-slot module
    /// items.
    /// </summary>
    internal class ScalanceModularRackExportConverter : ScalanceMultiRackExportConverter
    {
        /// <summary>
        /// Unanchored match anywhere in the slot name: a word character, any character, a literal
        /// P, then word characters; e.g. "X1P2" matches, a plain "3" does not.
        /// </summary>
        private const string SfpSlotPattern = "(\\w.P\\w+)";

        public ScalanceModularRackExportConverter(ISolutionGraph solutionGraph, IProductService productService,
            IEquipmentIdentifierService equipmentIdentifierService, ExportState state) : base(solutionGraph,
            productService, equipmentIdentifierService, state)
        {
        }

        /// <summary>
        /// Builds one item per occupied non-SFP slot of the rack, in slot order; empty slots and
        /// SFP-named slots yield nothing.
        /// </summary>
        private List<IModelBase> GetModuleDeviceItems(Device device, Rack rack)
        {
            var slots = rack.GetSlots(SolutionGraph).ToList();

            var deviceItems = new List<IModelBase>();

            foreach (var slot in slots)
            {
                // Skip devices explicitly placed at the SFP-Slot
                if (IsSfpSlot(slot))
                    continue;

                var article = slot.PluggedArticle(SolutionGraph);
                if (null == article)
                    continue;

                // Ordinary modules take their position from the slot name through the base parser
                // and also carry their accessories.
                if (!IsMediaModule(article))
                {
                    CreateModuleDeviceItem(device, article, slot, deviceItems);
                    continue;
                }

                // The result of TryParse is ignored, so a slot name that is not a whole number
                // leaves rackNumber at 0, which then feeds the media module's position and its
                // port names.
                int.TryParse(slot.Name, out int rackNumber);
                var mediaModuleDeviceItem = CreateMediaModuleDeviceItem(article, rackNumber);
                var mediaModuleCommunicationInterface = CreateBuiltInCommunicationInterface();
                // Ports are put on the interface before it is attached, so the media module item
                // is added to the list already complete.
                AddMediaModuleSfpModulePorts(mediaModuleCommunicationInterface, article, rackNumber);
                mediaModuleDeviceItem.AddElement(mediaModuleCommunicationInterface);
                deviceItems.Add(mediaModuleDeviceItem);
            }

            return deviceItems;
        }

        private void CreateModuleDeviceItem(Device device, Article module, Slot slot, ICollection<IModelBase> elements)
        {
            var moduleItem = CreateModuleItem(device, module, ParsePositionNumber(slot.Name));
            AddAccessories(device, module, moduleItem);
            elements.Add(moduleItem);
        }

        /// <summary>
        /// Copies the interface's current elements, appends the new ports, and then swaps the whole
        /// list in, so anything already on the interface stays in front of the added ports.
        /// </summary>
        private void AddMediaModuleSfpModulePorts(ICommunicationInterface communicationInterface, Article article, int rackNumber)
        {
            var elements = communicationInterface.Elements.ToList();

            var sfpModuleSlots = SolutionGraph.GetOutgoingEdges(article).OfType<Slot>().ToList();
            if (!sfpModuleSlots.Any())
            {
                // A media module with no slots of its own gets the two fixed built-in ports
                // instead of SFP ports.
                elements.AddRange(CreateBuiltInCommunicationInterfacePorts(rackNumber));

                communicationInterface.ReplaceElements(elements);
                return;
            }

            // AddSfpModule returns the next position to use; e.g. slots [SFP, empty, SFP] give
            // ports at positions 1 and 3.
            var sfpModulePosition = 1;
            foreach (var sfpModuleSlot in sfpModuleSlots)
            {
                sfpModulePosition = AddSfpModule(elements, sfpModuleSlot, rackNumber, sfpModulePosition);
            }

            communicationInterface.ReplaceElements(elements);
        }

        private IList<IModelBase> CreateBuiltInCommunicationInterfacePorts(int rackNumber)
        {
            var modelBases = new List<IModelBase>();

            // Always exactly two ports; each name gets the prefix "Port_<rackNumber>_" and each
            // label is wrapped as "P…R" around the factory's values.
            for (var i = 1; i <= 2; i++)
            {
                var iCommunicationPort = AutomationMlFactory.CreatePort(i.ToString(), i);
                iCommunicationPort.Name = $"Port_{rackNumber}_{iCommunicationPort.Name}";
                iCommunicationPort.Label = "P" + iCommunicationPort.Label + "R";

                modelBases.Add(iCommunicationPort);
            }

            return modelBases;
        }

        /// <summary>
        /// An empty slot still uses up a position, and an SFP module uses one and adds a port. A
        /// module of any other group adds nothing and leaves the position unchanged.
        /// </summary>
        private int AddSfpModule(ICollection<IModelBase> elements, Slot slot, int rackNumber, int sfpModulePosition)
        {
            var sfpModule = slot.PluggedModule(SolutionGraph);
            if (null == sfpModule)
            {
                sfpModulePosition++;
                return sfpModulePosition;
            }

            if (!IsSftpModule(sfpModule))
                return sfpModulePosition;

            var sfpPort = CreateSfpModulePort(sfpModule, rackNumber, sfpModulePosition);
            elements.Add(sfpPort);
            sfpModulePosition++;

            return sfpModulePosition;
        }

        /// <summary>
        /// Only slots whose names match the SFP pattern are considered, and their ports are
        /// appended after the interface's existing elements.
        /// </summary>
        private void AddSwitchSfpModulePorts(ICommunicationInterface communicationInterface, Article article, int rackNumber)
        {
            var elements = new List<IModelBase>();

            var slots = SolutionGraph.GetOutgoingEdges(article)
                .OfType<Slot>()
                .ToList();
            var sfpModulePosition = 1;
            foreach (var slot in slots)
            {
                if (!IsSfpSlot(slot))
                    continue;

                sfpModulePosition = AddSfpModule(elements, slot, rackNumber, sfpModulePosition);
            }

            communicationInterface.AddElements(elements);
        }

        private IDeviceItem CreateMediaModuleDeviceItem(Article mediaModule, int positionNumber)
        {
            var mediaModuleItem = AutomationMlFactory.CreateDeviceItem(mediaModule.Name);
            AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, mediaModuleItem, EquipmentIdentifierService, mediaModule);

            // For media modules this is the number parsed from the slot name, not the slot's order
            // in the rack.
            mediaModuleItem.PositionNumber = positionNumber;
            return mediaModuleItem;
        }

        /// <summary>
        /// Does nothing when the rack item has no communication interface; otherwise the first one
        /// found receives the SFP ports.
        /// </summary>
        private void CreateSwitchDeviceItem(IDeviceItem rackItem, Rack rack, int positionNumber)
        {
            var builtInCommunicationInterface = rackItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault();
            if (builtInCommunicationInterface is null)
                return;

            AddSwitchSfpModulePorts(builtInCommunicationInterface, rack, positionNumber);
        }

        protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
        {
            var pseudoRackItem = CreatePseudoRackDeviceItem(device);

            var deviceItems = new List<IModelBase>();
            var racks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph).ToList();
            var rackCount = racks.Count;
            // Positions start at 0 here, and the same value is passed as the rack number, so the
            // first rack's SFP ports are named "Port_0_<n>".
            var deviceItemPosition = 0;
            for (var rackIndex = 0; rackIndex < rackCount; rackIndex++)
            {
                var rack = racks[rackIndex];

                var rackItem = CreateModuleItem(device, rack);
                rackItem.PositionNumber = deviceItemPosition;

                CreateSwitchDeviceItem(rackItem, rack, deviceItemPosition);

                pseudoRackItem.AddElement(rackItem);
                deviceItems.AddRange(GetModuleDeviceItems(device, rack));
                deviceItemPosition++;
            }

            // Everything already on the pseudo rack, which includes each rack item, is moved in
            // front of the collected module items, giving rack items first and module items after
            // them.
            deviceItems.InsertRange(0, pseudoRackItem.Elements);
            pseudoRackItem.ReplaceElements(deviceItems);
            return pseudoRackItem.Yield();
        }

        /// <summary>
        /// Returns without adding anything when the network interface has no host article.
        /// Otherwise only Ethernet and Profinet ports are exported, named "Port_&lt;name&gt;" and
        /// labelled "P&lt;label&gt;R".
        /// </summary>
        protected override void AddPorts(ICollection<IModelBase> communicationInterfaceElements, NetworkInterface networkInterface)
        {
            var hostArticle = NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface);
            if (null == hostArticle)
                return;

            var children = SolutionGraph.GetChildren(networkInterface).OfType<IConnector>().ToList();
            var ports = NetworkHelper.GetPorts(SolutionGraph, networkInterface).Where(p =>
                p.NetworkInterface.NetworkType is "Ethernet" or "Profinet");
            foreach (var filteredPort in ports)
            {
                var generatedPort = AutomationMlFactory.CreatePort(filteredPort);
                generatedPort.Name = $"Port_{generatedPort.Name}";
                generatedPort.Label = "P" + generatedPort.Label + "R";
                communicationInterfaceElements.Add(generatedPort);

                // The connector among the interface's children whose port has the same Id gets the
                // generated port's ID, linking the model port to the exported one; ports without
                // such a connector are still exported.
                var port = children.Select(GetPort).FirstOrDefault(port => port != null && filteredPort.Id == port.Id);
                if (port is null)
                    continue;

                AutomationMlStructureHelper.SetAutomationMlPortIdProperty(port, generatedPort.ID);
            }
        }

        private bool IsMediaModule(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "MediaModule");
        }

        private static bool IsSfpSlot(Slot slot)
        {
            return Regex.Match(slot.Name, SfpSlotPattern).Success;
        }

        private bool IsSftpModule(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "SfpModule");
        }
    }
}
