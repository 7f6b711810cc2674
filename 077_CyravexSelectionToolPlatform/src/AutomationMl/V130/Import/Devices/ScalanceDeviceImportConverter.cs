/*
 * Maps an imported device onto a business device by creating its main article, then filling racks
 * with the leaf items listed under the imported structure. AddRackWithItems runs AddRackToDevice
 * and then, when TstStructureHelper reports racks, AddRackDeviceItems. Items are placed by
 * matching slots: communication ports by the first two characters of their label, other items by
 * the number in the slot name. CreatePortModules adds port modules to a created rack that has
 * exactly one communication interface, using slot names built from SlotPrefix. AddRackToDevice and
 * ScalanceModularDeviceImportConverter reuse this flow.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Text.RegularExpressions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    /// <summary>
    /// Converter class, which converts Scalance <see cref="IDevice"/> into <see cref="Device"/>.
    /// </summary>
    class ScalanceDeviceImportConverter(
        ISolutionGraph localSolutionGraph,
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

        #region private fields

        /// <summary>
        /// Prefix for port-module slot names; a port at position 3 goes into slot "P3".
        /// </summary>
        private const string SlotPrefix = "P";

        #endregion

        #region private methods

        /// <summary>
        /// Add racks together with their corresponding rack and element structures.
        /// </summary>
        private void AddRackDeviceItems(IDevice automationDevice, Device device)
        {
            // The list is materialised once so items can be read by index in the loop below.
            List<IModelBase> modelBase = automationDevice.Elements.ToList();

            int modelBaseCount = modelBase.Count;

            var racks = device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();

            // With no unplugged rack there is nothing to fill, so the element list is not walked.
            if (!racks.Any())
            {
                return;
            }

            // The index pairs the n-th top-level element with the n-th unplugged rack; elements
            // beyond the rack count are skipped.
            for (int i = 0; i < modelBaseCount && i < racks.Count; i++)
            {
                // Takes the first child of the i-th top-level element and keeps only its device
                // items that have no children of their own. If that element has no child, the
                // result is null and the rack gets nothing.
                var dIs = modelBase[i].Elements.FirstOrDefault()?.Elements.OfType<IDeviceItem>().Where(e => !e.Elements.Any());

                if (dIs != null)
                {
                    this.CreateAndPlugDeviceItems(dIs, racks[i]);
                }
            }
        }

        /// <summary>
        /// Internal so the modular converter can reuse it. Only the first device item of the first
        /// structure is used; without one the device gets no identifiers and no article.
        /// </summary>
        internal void AddRackToDevice(IDevice automationDevice, Device device)
        {
            var deviceItem = (automationDevice.Elements.FirstOrDefault()?.Elements
                .OfType<IDeviceItem>()
                .FirstOrDefault());
            if (deviceItem is null)
            {
                return;
            }

            // The IEC location identifier becomes the Label identifier, and the IEC plant
            // designation becomes the Location identifier.
            device.SetEquipmentIdentifierProperty(deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Label);
            device.SetEquipmentIdentifierProperty(deviceItem.PlantDesignationIec, EquipmentTypeEnum.Location);

            this.CreateAndPlugSingleDeviceItem(deviceItem, device);
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            AddRackToDevice(automationDevice, tstDevice);

            // Leaf items go into racks only when the helper reports racks on the device.
            if (TstStructureHelper.HasDeviceRacks(this.LocalSolutionGraph, tstDevice))
            {
                this.AddRackDeviceItems(automationDevice, tstDevice);
            }
        }

        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var article = deviceItem.GetDeviceItemArticle();

                if (null == article)
                {
                    continue;
                }

                if (deviceItem is ICommunicationPort communicationPort)
                {
                    // Expects labels of at least two characters, because a shorter label makes the
                    // range throw. For example, a label "P1 port" gives the slot prefix "P1".
                    var slotNameStartingWith = communicationPort.Label[..2];
                    this.CreateArticle(rack, slotNameStartingWith, deviceItem, article.Mlfb);
                    continue;
                }

                // Compares the first run of digits in each slot name with the item's position, so
                // "Slot 4" matches position 4. If no slot matches, a null slot name is passed on
                // to CreateArticle.
                var slotName = rack.GetSlotsOutgoing(this.LocalSolutionGraph).FirstOrDefault(slot => ParsePositionNumber(slot.Name) == deviceItem.PositionNumber);
                var articleOfRackCreated = this.CreateArticle(rack, slotName?.Name, deviceItem, article.Mlfb);
            }
        }

        private void CreateAndPlugSingleDeviceItem(IDeviceItem deviceItem, Device device)
        {
            var article = deviceItem.GetDeviceItemArticle();
            if (null == article)
            {
                return;
            }

            var articleOfRackCreated = CreateArticle(deviceItem, article.Mlfb);
            // Collected into a list because the interfaces are read twice: once to build networks
            // and once to count them for port modules.
            List<ICommunicationInterface> communicationInterfaces = [.. deviceItem.GetDeviceItemInterfaces()];

            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, articleOfRackCreated);

            CreatePortModules(articleOfRackCreated, communicationInterfaces);
        }

        private void CreatePortModules(IBusinessObject article, IEnumerable<ICommunicationInterface> communicationInterfaces)
        {
            // Port modules are only added when the main article is a rack.
            if (article is not Rack rackWithPorts)
            {
                return;
            }

            var allCommunicationInterfaces = communicationInterfaces.ToList();
            // Runs only when the device has exactly one communication interface; with zero or
            // several, no port modules are created.
            if (allCommunicationInterfaces.Count != 1)
            {
                return;
            }

            foreach (var communicationPort in allCommunicationInterfaces[0].Elements.OfType<ICommunicationPort>())
            {
                // A port counts as a port module only if it has a TypeIdentifier attribute,
                // whatever its value. A port without an article is skipped.
                var isPortModule = communicationPort.Attributes.Any(a => a.Name == "TypeIdentifier");
                if (!isPortModule)
                {
                    continue;
                }

                var portArticle = communicationPort.GetDeviceItemArticle();
                if (portArticle == null)
                {
                    continue;
                }

                CreateArticle(rackWithPorts, $"{SlotPrefix}{communicationPort.PositionNumber}", communicationPort, portArticle.Mlfb);
            }
        }

        /// <summary>
        /// Returns the first run of digits in the text, so "X1P2" gives 1. It returns -1 when there
        /// are no digits or the number is too large for an int.
        /// </summary>
        private static int ParsePositionNumber(string value)
        {
            var digitRegex = new Regex(@"\d+");

            var match = digitRegex.Match(value);
            if (match.Success && int.TryParse(match.Value, out var result))
            {
                return result;
            }

            return -1;
        }

        #endregion
    }
}
