/*
 * Turns a device from an AutomationML exchange project into articles in the local solution graph.
 * Through the AddRackWithItems hook, it first imports the first item of the first exchange rack as
 * an article. That step sets the device's location and unit identifiers, builds network interfaces
 * and ports, and plugs typed ports into slots named with the "P" prefix. When the device has local
 * racks, each exchange rack is then paired by index with a local rack, and its leaf items are
 * plugged in. Port slots come from the first two label characters; other slots are matched by the
 * first number in their name.
 */
using System;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    /// <summary>
    /// Rack-based importer whose AddRackToDevice is also reused by the modular subclass.
    /// </summary>
    internal class ScalanceDeviceImportConverter : DeviceImportConverterBase
    {
        /// <summary>
        /// Joined with a port's PositionNumber to form a slot name, e.g. position 3 gives "P3".
        /// </summary>
        private const string SlotPrefix = "P";

        public ScalanceDeviceImportConverter(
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

        private void AddRackDeviceItems(IDevice automationDevice, Device device)
        {
            // Materialized so racks can be paired by index with localRacks below.
            var automationRacks = automationDevice.Elements.ToList();
            var rackCount = automationRacks.Count();

            var localRacks = device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
            if (!localRacks.Any())
            {
                return;
            }

            // Iterates over the exchange-file racks that have a local rack; extra racks are
            // skipped.
            for (var i = 0; i < rackCount && i < localRacks.Count; i++)
            {
                // The rack's device items sit under its first element; only leaf items, with no
                // child elements, are plugged.
                var rackItem = automationRacks[i].Elements.FirstOrDefault();
                var deviceItems = rackItem?.Elements.OfType<IDeviceItem>()
                    .Where(e => !e.Elements.Any());

                // Null when the exchange rack has no elements, so that rack is passed over.
                if (deviceItems != null)
                {
                    CreateAndPlugDeviceItems(deviceItems, localRacks[i]);
                }
            }
        }

        /// <summary>
        /// Only the first item of the first exchange rack is imported; a device with no racks or no
        /// such item is left unchanged.
        /// </summary>
        internal void AddRackToDevice(IDevice automationDevice, Device device)
        {
            var automationRack = automationDevice.Elements.FirstOrDefault();
            var automationRackItem = automationRack?.Elements.OfType<IDeviceItem>().FirstOrDefault();

            if (automationRackItem == null)
            {
                return;
            }

            // The item's IEC location identifier becomes the Location equipment identifier and its
            // plant designation becomes the Unit identifier.
            AutomationMlStructureHelper.SetEquipmentIdentifierProperty(device, automationRackItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
            AutomationMlStructureHelper.SetEquipmentIdentifierProperty(device, automationRackItem.PlantDesignationIec, EquipmentTypeEnum.Unit);
            CreateAndPlugSingleDeviceItem(automationRackItem, device);
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            // The rack item is always imported, but leaf items are plugged only when the helper
            // reports racks on the device.
            AddRackToDevice(automationDevice, tstDevice);

            if (TstStructureHelper.HasDeviceRacks(LocalSolutionGraph, tstDevice))
            {
                AddRackDeviceItems(automationDevice, tstDevice);
            }
        }

        /// <summary>
        /// Items without a resolvable article are skipped; ports and other items are given slot
        /// names in different ways.
        /// </summary>
        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == article)
                {
                    continue;
                }

                if (deviceItem is ICommunicationPort port)
                {
                    // The slot name is the first two label characters, e.g. a label "X1P2" gives
                    // "X1".
                    var slotName = port.Label.Substring(0, 2);
                    CreateArticle(rack, slotName, deviceItem, article.Mlfb);
                }
                else
                {
                    // Picks the first outgoing slot whose name's first digit run equals the item's
                    // PositionNumber, e.g. slot "Slot 4" for position 4; with no match, null is
                    // passed as the slot name.
                    var slot = rack.GetSlotsOutgoing(LocalSolutionGraph)
                        .FirstOrDefault(slot => ParsePositionNumber(slot.Name) == deviceItem.PositionNumber);

                    CreateArticle(rack, slot?.Name, deviceItem, article.Mlfb);
                }
            }
        }

        private void CreateAndPlugSingleDeviceItem(IDeviceItem deviceItem, Device device)
        {
            var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
            if (null == article)
            {
                return;
            }

            // Created without a rack; the returned article receives the interfaces and, if it is a
            // Rack, the port modules.
            var tstArticle = CreateArticle(deviceItem, article.Mlfb);

            var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem).ToList();

            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, tstArticle);
            CreatePortModules(tstArticle, communicationInterfaces);
        }

        private void CreatePortModules(IArticle article, IEnumerable<ICommunicationInterface> communicationInterfaces)
        {
            // Port modules are created only for a Rack article with exactly one communication
            // interface.
            if (article is not Rack tstRack || communicationInterfaces.Count() != 1)
            {
                return;
            }

            var automationRackItem = communicationInterfaces.First().Elements;

            foreach (var rackElement in automationRackItem.OfType<ICommunicationPort>())
            {
                // Ports lacking a TypeIdentifier attribute have no article to create.
                if (!rackElement.Attributes.Any(a => a.Name == "TypeIdentifier"))
                {
                    continue;
                }
                var tstArticle = TstStructureHelper.GetDeviceItemArticle(rackElement);
                if (null == tstArticle)
                {
                    continue;
                }
                CreateArticle(tstRack, $"{SlotPrefix}{rackElement.PositionNumber}", rackElement, tstArticle.Mlfb);
            }
        }

        /// <summary>
        /// Returns the first run of digits in value, e.g. "P12" gives 12; returns -1 when there are
        /// no digits or the digits overflow an int.
        /// </summary>
        private int ParsePositionNumber(string value)
        {
            var regex = new Regex(@"\d+");

            var match = regex.Match(value);
            if (match.Success &&
                int.TryParse(match.Value, out var positionNumber))
            {
                return positionNumber;
            }

            return -1;
        }
    }
}
