/*
 * Exports a device with several racks to AutomationML as one pseudo rack item that holds one
 * module item per rack, in the device's rack order. Each rack item gets SFP ports for the modules
 * plugged into its slots. Extender racks receive a new built-in communication interface, while
 * other racks reuse the first communication interface already present on the rack item. Port names
 * combine the rack number with the slot position. The protected helpers for the pseudo rack, the
 * built-in interface and the SFP ports are shared with the derived modular converter.
 */
using Cyravex.Aml.Apc.V130.Interface;
using System.Collections.Generic;
using System.Linq;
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
    internal class ScalanceMultiRackExportConverter : ScalanceExportConverterBase
    {
        private const string DefaultRackName = "Rack";
        private const string DefaultNetworkInterfaceName = "SCALANCE interface_1";
        private const string DefaultNetworkInterfaceLabel = "Switch";

        public ScalanceMultiRackExportConverter(ISolutionGraph solutionGraph, IProductService productService,
            IEquipmentIdentifierService equipmentIdentifierService, ExportState state) : base(solutionGraph,
            productService, equipmentIdentifierService, state)
        {
        }


        /// <summary>
        /// The position is the slot's index plus one, whether or not earlier slots are empty, and
        /// every plugged module gets a port without a group check; e.g. a module in the third slot
        /// of rack 2 becomes "Port_2_3".
        /// </summary>
        private void AddSfpModulePorts(ICommunicationInterface communicationInterface, Rack rack, int rackNumber)
        {
            var slots = rack.GetSlots(SolutionGraph).ToList();
            for (var index = 0; index < slots.Count; index++)
            {
                var slot = slots[index];

                var sfpModule = slot.PluggedModule(SolutionGraph);
                if (null == sfpModule)
                    continue;

                var sfpModulePosition = index + 1;
                var sfpPort = CreateSfpModulePort(sfpModule, rackNumber, sfpModulePosition);
                communicationInterface.AddElement(sfpPort);
            }
        }

        /// <summary>
        /// Always returns a new interface with the fixed default name and label, marked as
        /// built-in.
        /// </summary>
        protected ICommunicationInterface CreateBuiltInCommunicationInterface()
        {
            var builtInCommInterface = AutomationMlFactory.CreateCommunicationInterface(DefaultNetworkInterfaceName);
            builtInCommInterface.Label = DefaultNetworkInterfaceLabel;
            builtInCommInterface.BuiltIn = true;

            return builtInCommInterface;
        }

        private void CreateExtenderDeviceItem(IDeviceItem rackItem, Rack rack, int rackNumber)
        {
            var communicationInterface = CreateBuiltInCommunicationInterface();
            AddSfpModulePorts(communicationInterface, rack, rackNumber);
            rackItem.AddElement(communicationInterface);
        }

        /// <summary>
        /// The pseudo rack always uses the default name, gets rack properties for position 0, and
        /// takes its type identifier from the device first.
        /// </summary>
        protected IDeviceItem CreatePseudoRackDeviceItem(Device device)
        {
            var pseudoRackItem = AutomationMlFactory.CreateDeviceItem(DefaultRackName);

            AutomationMlAttributesHelper.AddRackPropertyValues(0, pseudoRackItem);
            ChangeRackTypeIdentifier(device, pseudoRackItem);

            // When the device has an unplugged rack, the first such rack's identifier is applied
            // after the device's, so it is the last one set.
            var unpluggedRack = device.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault();
            if (null == unpluggedRack)
                return pseudoRackItem;

            ChangeRackTypeIdentifier(unpluggedRack, pseudoRackItem);
            return pseudoRackItem;
        }

        /// <summary>
        /// The port's initial label is the name of the article's first port, or null when the
        /// article has none.
        /// </summary>
        protected ICommunicationPort CreateSfpModulePort(Article sfpArticle, int rackNumber, int positionNumber)
        {
            var defaultLabel = GetDefaultPortLabel(sfpArticle);
            var sftpPort = AutomationMlFactory.CreatePort(defaultLabel, positionNumber);
            AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, sftpPort, EquipmentIdentifierService, sfpArticle);

            // Name and position are set after the attribute helper runs, so these are the values
            // the port ends up with.
            sftpPort.Name = GetDefaultPortName(rackNumber, positionNumber);
            sftpPort.PositionNumber = positionNumber;

            return sftpPort;
        }

        /// <summary>
        /// Rack items without a communication interface get no SFP ports.
        /// </summary>
        private void CreateSwitchDeviceItem(IDeviceItem rackItem, Rack rack, int rackNumber)
        {
            var builtInCommunicationInterface = rackItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault();
            if (builtInCommunicationInterface is null)
                return;

            AddSfpModulePorts(builtInCommunicationInterface, rack, rackNumber);
        }

        private string GetDefaultPortLabel(Article article)
        {
            return article.GetPorts(SolutionGraph).FirstOrDefault()?.Name;
        }

        private static string GetDefaultPortName(int rackNumber, int positionNumber)
        {
            return $"Port_{rackNumber}_{positionNumber}";
        }

        protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
        {
            var pseudoRackItem = CreatePseudoRackDeviceItem(device);

            var racks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph).ToList();
            var rackCount = racks.Count;
            // Item positions and rack numbers both start at 1 here, so the first rack is position
            // 1 and rack number 1.
            var deviceItemPosition = 1;
            for (var rackIndex = 0; rackIndex < rackCount; rackIndex++)
            {
                var rack = racks[rackIndex];

                var rackNumber = rackIndex + 1;
                var rackItem = CreateModuleItem(device, rack);
                rackItem.PositionNumber = deviceItemPosition;

                // Extender racks get a freshly created interface for their SFP ports; any other
                // rack relies on the interface its module item already has.
                if (IsExtenderModule(rack))
                {
                    CreateExtenderDeviceItem(rackItem, rack, rackNumber);
                }
                else
                {
                    CreateSwitchDeviceItem(rackItem, rack, rackNumber);
                }

                pseudoRackItem.AddElement(rackItem);
                deviceItemPosition++;
            }

            return pseudoRackItem.Yield();
        }

        private bool IsExtenderModule(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "ExtenderModule");
        }
    }
}
