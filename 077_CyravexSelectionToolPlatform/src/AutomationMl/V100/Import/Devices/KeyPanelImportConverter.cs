/*
 * Turns an AutomationML key panel into a selection-tool device, always with the fixed device type
 * "KeyPanel". Only the first device item under the device's first element is used. Its AML article
 * number is checked against every MLFB the product service knows, and the first match becomes the
 * order article. That item's communication interfaces then become network interfaces and ports.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;
using Cyravex.Aml.Apc.Common.Interface;
using Article = Cyravex.Business.SelectionTool.Model.Article;
using ICommunicationInterface = Cyravex.Aml.Apc.V100.Interface.ICommunicationInterface;

#nullable enable

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices
{
    internal class KeyPanelImportConverter : DeviceImportConverterBase
    {
        public KeyPanelImportConverter(
            ISolutionGraph localSolutionGraph,
            IProductService productService,
            IFailsafeService failsafeService,
            IAccessoryTypeService accessoryTypeService,
            IDeviceFactoryService deviceFactoryService,
            IAutomationProject automationProject)
                : base(
                    localSolutionGraph,
                    productService,
                    failsafeService,
                    accessoryTypeService,
                    deviceFactoryService,
                    automationProject,
                    @"KeyPanel")
        {
        }

        /// <summary>
        /// Returns without changes when the AML device has no elements; further device items beyond
        /// the first are ignored.
        /// </summary>
        protected override void AddRackWithItems(IDevice automationDevice, Cyravex.Business.SelectionTool.Model.Device tstDevice)
        {
            var isa = automationDevice.Elements.FirstOrDefault();

            if (isa == null)
            {
                return;
            }

            var toplevelDeviceItems = isa.Elements.OfType<IDeviceItem>().ToList();
            CreateAndPlugDeviceItems(toplevelDeviceItems, tstDevice);
        }

        /// <summary>
        /// Unlike the IWLAN import, the created article does not keep the AML MLFB but the first
        /// product-definition MLFB it matches; any missing step leaves the device without a rack
        /// article.
        /// </summary>
        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Cyravex.Business.SelectionTool.Model.Device device)
        {
            var firstDeviceItem = deviceItems.FirstOrDefault();

            if (firstDeviceItem == null)
            {
                return;
            }

            var article = TstStructureHelper.GetDeviceItemArticle(firstDeviceItem);

            if (null == article)
            {
                return;
            }

            var firstPossibleArticle = SearchFirstPossibleMlfb(article);

            // Stop when there is no article within the product definition
            if (null == firstPossibleArticle)
            {
                return;
            }

            var tstOrderArticle = CreateArticle(firstDeviceItem, firstPossibleArticle.Mlfb);

            if (null == tstOrderArticle)
            {
                return;
            }

            var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(firstDeviceItem);
            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, tstOrderArticle);
        }

        /// <summary>
        /// Filters the product service's full MLFB list with the AML article's MLFB and wraps the
        /// first remaining entry in a new Article; null when nothing remains, so the order of that
        /// list decides which match wins.
        /// </summary>
        private Article? SearchFirstPossibleMlfb(Cyravex.Business.Model.IArticle article)
        {
            var possibleMlfbs = ProductService.GetAllMlfb();
            var filteredArticles = TstStructureHelper.FilterMlfbs(article.Mlfb, possibleMlfbs).ToList();

            if (filteredArticles.Any())
            {
                return new Article(filteredArticles.First());
            }

            return null;
        }
    }
}
