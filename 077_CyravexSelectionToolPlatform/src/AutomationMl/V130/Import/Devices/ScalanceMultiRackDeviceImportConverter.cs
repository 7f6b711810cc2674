/*
 * Converts a device whose items are each created as separate articles rather than plugged into an
 * existing rack. Each top-level device item of the first structure is created on its own, with its
 * network interfaces. When the created article is a rack, its communication ports that have a type
 * identifier are created as modules inside it. These ports go through the same method again, with
 * the rack as the target.
 */
using System;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    /// <summary>
    /// Converter class, which converts Scalance <see cref="IDevice"/> multi rack racks into <see cref="Device"/>.
    /// </summary>
    class ScalanceMultiRackDeviceImportConverter(ISolutionGraph localSolutionGraph,
                                         IProductService productService,
                                         IFailsafeService failsafeService,
                                         IAccessoryTypeService accessoryTypeService,
                                         IDeviceFactoryService deviceFactoryService,
                                         IAutomationProject automationProject,
                                         string deviceTypeId) : DeviceImportConverterBase(
                                             localSolutionGraph,
                                             productService,
                                             failsafeService,
                                             accessoryTypeService,
                                             deviceFactoryService,
                                             automationProject,
                                             deviceTypeId)
    {
        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            var structure = automationDevice.Elements.FirstOrDefault();
            if (structure is null)
            {
                return;
            }

            var deviceItems = structure.Elements.OfType<IDeviceItem>();

            // A null rack means each item is created as a standalone article instead of being
            // placed in a slot.
            this.CreateAndPlugDeviceItems(deviceItems, tstDevice, null);
        }

        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var article = deviceItem.GetDeviceItemArticle();

                if (null == article)
                {
                    continue;
                }

                var articleAddress = null == rack
                    ? deviceItem.PositionNumber.ToString()
                    : MapSlotPosition(deviceItem.PositionNumber, rack);

                var articleOfRackCreated = null == rack
                    ? CreateArticle(deviceItem, article.Mlfb)
                    : CreateArticle(rack, articleAddress, deviceItem, article.Mlfb);

                var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();

                BuildNetworkInterfacesAndPorts(device, communicationInterfaces, articleOfRackCreated);

                // Only rack articles get SFP modules, and the recursion continues for any port
                // article that is itself a rack.
                if (articleOfRackCreated is Rack articleRack)
                {
                    this.CreateSfpModules(deviceItem, device, articleRack);
                }
            }
        }

        private string MapSlotPosition(int positionNumber, Article article)
        {
            // Positions are compared one lower than the slot's position in the rack, so position 3
            // finds the slot with SlotPositionInRack 2. If no slot matches, the position number
            // itself is used as the name.
            return LocalSolutionGraph.GetSlots(article)
                                               .FirstOrDefault(x => x.SlotPositionInRack == positionNumber - 1)?.Name
                   ?? positionNumber.ToString();
        }

        private void CreateSfpModules(IDeviceItem moduleItem, Device device, Rack rack)
        {
            foreach (var communicationInterface in moduleItem.Elements.OfType<ICommunicationInterface>())
            {
                // Only ports with a non-empty TypeIdentifier are treated as pluggable modules; all
                // other ports are ignored.
                var portsSfp = communicationInterface.Elements.OfType<ICommunicationPort>().Where(p => !string.IsNullOrEmpty(p.TypeIdentifier));

                this.CreateAndPlugDeviceItems(portsSfp, device, rack);
            }
        }
    }
}
