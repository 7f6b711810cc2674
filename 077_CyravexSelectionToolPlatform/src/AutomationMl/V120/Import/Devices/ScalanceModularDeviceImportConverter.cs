/*
 * Imports modular devices whose modules hang as a tree under the exchange rack. After the
 * inherited AddRackToDevice step, it takes the first local rack and imports the children of the
 * first rack element into it recursively. Every later rack element goes into an empty slot named
 * after its position number, and its own children are imported the same way. During recursion,
 * each child with a resolvable article becomes a new article, and its children attach to that
 * article; a child with no article passes its children to the parent. Three specific article
 * numbers switch child slot names to plain numbers, and one of them also shifts child positions.
 */
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    /// <summary>
    /// Keeps the inherited rack setup but swaps the leaf-item pass for module-tree plugging.
    /// </summary>
    internal class ScalanceModularDeviceImportConverter : ScalanceDeviceImportConverter
    {
        public ScalanceModularDeviceImportConverter(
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
        /// Works on the first local rack only; does nothing when the device has no local rack.
        /// </summary>
        private void AddModulesToRack(IDevice automationDevice, Device device)
        {
            var localRack = device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
            if (null == localRack)
            {
                return;
            }

            // Skip(1) leaves out the element that is plugged into the rack on the next line;
            // nothing is plugged if the device or its first rack has no elements.
            var firstRack = automationDevice.Elements.FirstOrDefault();
            if (null == firstRack || !firstRack.Elements.Any())
            {
                return;
            }

            var automationRackDeviceItems =
                automationDevice.Elements.First().Elements.Skip(1).ToList();
            PlugArticleInArticle(automationDevice.Elements.First().Elements.First() as IDeviceItem, localRack, device);

            if (!automationRackDeviceItems.Any())
            {
                return;
            }

            // Only the remaining elements that are device items are placed.
            CreateAndPlugDeviceItems(automationRackDeviceItems.OfType<IDeviceItem>(), device, localRack);
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            AddRackToDevice(automationDevice, tstDevice);
            AddModulesToRack(automationDevice, tstDevice);
        }

        /// <summary>
        /// A slot qualifies when its name equals the position as text, e.g. position 3 matches slot
        /// "3"; items whose slot is missing or occupied are skipped along with their children.
        /// </summary>
        private void CreateAndPlugDeviceItems(
            IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == article)
                {
                    continue;
                }

                var slotPosition = deviceItem.PositionNumber;
                var slot = rack.GetSlots(LocalSolutionGraph, false).FirstOrDefault(r => r.Name == slotPosition.ToString());
                if (slot!= null && slot.IsEmpty())
                {
                    var tstArticle = CreateArticle(rack, slotPosition.ToString(), deviceItem, article.Mlfb);
                    var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

                    BuildNetworkInterfacesAndPorts(device, communicationInterfaces, tstArticle);
                    // Recurses into the module's children, attaching them to the new article.
                    PlugArticleInArticle(deviceItem, tstArticle, device);
                }
            }
        }

        /// <summary>
        /// E.g. position 5 gives "0.P5".
        /// </summary>
        private string MapSlotName(int positionNumber)
        {
            return $"0.P{positionNumber}";
        }

        private void PlugArticleInArticle(IDeviceItem deviceItem, Article article, Device device)
        {
            foreach (var element in deviceItem.Elements.ToList().OfType<IDeviceItem>())
            {
                var articleElement = TstStructureHelper.GetDeviceItemArticle(element);
                // Defaults to the parent, so children of an element without an article are
                // attached one level up.
                var tstArticle = article;
                if (null != articleElement)
                {
                    // Runs before the slot name is built, so the name uses the shifted position.
                    SetPositionNumber(article, element);

                    var slotName = GetSlotNameOption(article) ? MapSlotName(element.PositionNumber) : element.PositionNumber.ToString();
                    tstArticle = CreateArticle(article, slotName, element, articleElement.Mlfb);

                    // Interfaces come from the child element itself.
                    var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(element);

                    BuildNetworkInterfacesAndPorts(device, communicationInterfaces, tstArticle);
                }

                PlugArticleInArticle(element, tstArticle, device);
            }
        }

        /// <summary>
        /// Returns false for the three listed article numbers, which get plain numeric slot names;
        /// all others get "0.P&lt;n&gt;".
        /// </summary>
        private bool GetSlotNameOption(IArticle article)
        {
            return ! (string.Equals(article.Mlfb, "6GK5204-2AA00-2YF2") ||
                      string.Equals(article.Mlfb, "6GK5204-0BA00-2GF2") ||
                      string.Equals(article.Mlfb, "6GK5204-2AA00-2BD2"));
        }
        
        /// <summary>
        /// For one article number, shifts the position down by 126, e.g. 127 becomes 1 and 130
        /// becomes 4; the new value is written to the exchange element itself.
        /// </summary>
        private void SetPositionNumber(IArticle article, IDeviceItem element)
        {
            if (string.Equals(article.Mlfb, "6GK5204-2AA00-2BD2"))
            {
                element.PositionNumber = element.PositionNumber - 127 + 1;
            }
        }
    }
}
