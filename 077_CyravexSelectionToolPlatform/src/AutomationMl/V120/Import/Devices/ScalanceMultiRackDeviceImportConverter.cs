/*
 * Imports multi-rack devices. Every device item of the first exchange rack becomes a standalone
 * article with its network interfaces and ports. When the created article is a Rack, the typed
 * ports under each of the item's communication interfaces are imported in turn as articles plugged
 * into that rack. The same method handles both levels and tells them apart by whether a rack is
 * passed. A port's slot is the rack slot whose zero-based SlotPositionInRack is one less than the
 * port's position number.
 */
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Base.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    internal class ScalanceMultiRackDeviceImportConverter : DeviceImportConverterBase
    {
        public ScalanceMultiRackDeviceImportConverter(
            ISolutionGraph localSolutionGraph,
            IProductService productService,
            IFailsafeService failsafeService,
            IAccessoryTypeService accessoryTypeService,
            IDeviceFactoryService deviceFactoryService,
            IAutomationProject automationProject,
            string deviceTypeId)
            : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
                automationProject, deviceTypeId)
        {
        }

        /// <summary>
        /// Only the first exchange rack is read; a device with none is left unchanged.
        /// </summary>
        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            var automationRack = automationDevice.Elements.FirstOrDefault();
            if (automationRack is null)
            {
                return;
            }

            var deviceItems = automationRack.Elements.OfType<IDeviceItem>();
            // A null rack marks the top level, where articles are created without a slot.
            CreateAndPlugDeviceItems(deviceItems, tstDevice, null);
        }

        private void CreateAndPlugDeviceItems(
            IEnumerable<IDeviceItem> deviceItems,
            Device device, Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == article)
                {
                    continue;
                }
                
                // Inside a rack, the slot name comes from MapSlotPosition; at the top level, the
                // article is created with no slot.
                var slotPosition = rack == null ? deviceItem.PositionNumber.ToString() : MapSlotPosition(deviceItem.PositionNumber, rack);
                var tstArticle = rack == null ? CreateArticle(deviceItem, article.Mlfb) : CreateArticle(rack, slotPosition, deviceItem, article.Mlfb);
                
                var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

                BuildNetworkInterfacesAndPorts(device, communicationInterfaces, tstArticle);
                // The cast yields null for non-rack articles, which ends the recursion for that
                // item.
                CreateSfpModules(deviceItem, device, tstArticle as Rack);
            }
        }

        /// <summary>
        /// Position 2 selects the slot with SlotPositionInRack 1; if none exists, the slot name
        /// falls back to "2".
        /// </summary>
        private string MapSlotPosition(int positionNumber, Rack article)
        {
            var slot = LocalSolutionGraph.GetSlots(article).FirstOrDefault(x => x.SlotPositionInRack == (positionNumber - 1));
            
            return slot?.Name ?? positionNumber.ToString();
        }

        private void CreateSfpModules(IDeviceItem moduleItem, Device device, Rack rack)
        {
            if (null == rack)
            {
                return;
            }

            // Each interface's ports are handled separately, all plugged into the same rack.
            foreach (var deviceItemInterface in moduleItem.Elements.OfType<ICommunicationInterface>())
            {
                // Ports with a null or empty TypeIdentifier have no article and are filtered out.
                var ports = deviceItemInterface
                    .Elements.OfType<ICommunicationPort>()
                    .Where(p => !string.IsNullOrEmpty(p.TypeIdentifier));

                CreateAndPlugDeviceItems(ports, device, rack);
            }
        }
    }
}
