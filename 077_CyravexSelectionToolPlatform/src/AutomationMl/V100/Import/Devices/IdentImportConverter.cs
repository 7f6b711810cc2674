/*
 * Converts an IDENT device from an automation project into the local model. It takes the device's
 * first element as the rack and converts only the first device item on it. That item's article is
 * swapped for the first catalog MLFB its filter accepts. A module article is then created from it,
 * and the item's communication interfaces become network interfaces and ports. Each step stops
 * silently when its input is missing or nothing matches.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using ICommunicationInterface = Cyravex.Aml.Apc.V100.Interface.ICommunicationInterface;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices
{
    /// <summary>
    /// Converter for IDENT devices.
    /// </summary>
    internal class IdentImportConverter : DeviceImportConverterBase
    {
        /// <inheritdoc/>
        public IdentImportConverter(
            Cyravex.Business.SelectionTool.Model.ISolutionGraph localSolutionGraph,
            IProductService productService,
            IFailsafeService failsafeService,
            IAccessoryTypeService accessoryTypeService,
            IDeviceFactoryService deviceFactoryService,
            IAutomationProject automationProject,
            string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
        { }

        /// <inheritdoc />
        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            // Only the first child element is treated as the rack, so a device with no elements
            // yields no modules.
            IModelBase automationRack = automationDevice.Elements.FirstOrDefault();
            if (automationRack is null)
            {
                return;
            }

            // Rack elements that are not device items are dropped here.
            List<IDeviceItem> deviceItems = automationRack.Elements.OfType<IDeviceItem>().ToList();

            CreateAndPlugDeviceItems(deviceItems, tstDevice);
        }

        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
        {
            // Only the first device item is converted; any later items in the list are ignored.
            IDeviceItem deviceItem = deviceItems.FirstOrDefault();
            if (deviceItem is null)
            {
                return;
            }

            Article? deviceItemArticle = deviceItem.GetDeviceItemArticle();
            if (deviceItemArticle == null)
            {
                return;
            }

            // The item's own MLFB is not used directly; it is replaced by the first catalog MLFB
            // that its filter accepts.
            Article? dispatchedItemArticle = SearchFirstPossibleMlfb(deviceItemArticle);
            if (dispatchedItemArticle == null)
            {
                return;
            }

            // The base class builds the module article from the item and the catalog MLFB, not the
            // MLFB read from the item.
            Article? moduleArticle = CreateArticle(deviceItem, dispatchedItemArticle.Mlfb);
            if (moduleArticle == null)
            {
                return;
            }

            IEnumerable<ICommunicationInterface> deviceItemInterfaces = deviceItem.GetDeviceItemInterfaces();

            // Interfaces come from the device item, but they are built on the target device
            // together with the new module article.
            BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, moduleArticle);
        }

        /// <summary>
        /// Search for the first possible MLFB that is valid in the current context.
        /// E.g. if there is a dependency to a firmware version, the first MLFB is usually not the current one.
        /// </summary>
        private Article? SearchFirstPossibleMlfb(IArticle article)
        {
            IEnumerable<string> allMlfb = ProductService.GetAllMlfb(EditionsFilterMode.Use);

            List<string> filteredMlfbs = article.Mlfb.FilterMlfbs(allMlfb).ToList();

            // The order of the filtered list decides the result, so the first match wins. No match
            // gives null, which ends the import of this device with nothing plugged.
            return filteredMlfbs.Any() ? new Article(filteredMlfbs.First()) : null;
        }
    }
}
