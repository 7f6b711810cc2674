/*
 * Imports a device whose AML structure nests its items under one element: only the device's first
 * element is read, and each device item directly under it becomes an article. For every item, the
 * imported order number is narrowed to catalogue candidates and one candidate is picked. The
 * article is then created from it, the item's own child items are added as accessories, and its
 * network interfaces and ports are built. Items that cannot be resolved at any step are passed
 * over while the rest continue.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    /// <summary>
    /// The RV5 devices are often created wrongly 
    /// the aml structe contains a Slot and 2 Modules into the slot.
    /// </summary>
    internal class Dalrilin3Rw5ImportConverter : DeviceImportConverterBase
    {
        /// <summary>
        /// IsFailsafe compares this with the two characters at zero-based index 9 of an order
        /// number.
        /// </summary>
        private const string FailsafeMark = "HF";

        /// <summary>
        /// Dalrilin3Rw5ImportConverter
        /// </summary>
        public Dalrilin3Rw5ImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId)
            : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
        {
        }

        /// <inheritdoc/>
        protected override void AddRackWithItems(IDevice automationDevice, Cyravex.Business.SelectionTool.Model.Device tstDevice)
        {
            var slot = automationDevice.Elements.FirstOrDefault();
            // A device without elements gets no items at all, and elements after the first are
            // never visited.
            if (null == slot)
            {
                return;
            }

            // Only direct children of type IDeviceItem are taken; other element types under the
            // first element are dropped.
            var slotAndModules = slot.Elements.OfType<IDeviceItem>().ToList();
            CreateAndPlugDeviceItems(slotAndModules, tstDevice);
        }

        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Cyravex.Business.SelectionTool.Model.Device device)
        {
            // rv5 always have built in spiced -> therefore prevent using the proxy article in AML structureBuilding 
            foreach (var deviceItem in deviceItems)
            {
                // A failing item is skipped with continue, so later items are still imported.
                if (null == deviceItem)
                {
                    continue;
                }

                // The flag is cleared on the AML item before any lookup, so it stays cleared even
                // if the item is skipped further down.
                deviceItem.BuiltIn = false;

                var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == article)
                {
                    continue;
                }

                // Returns an Article that carries only the chosen order number, which
                // CreateArticle then uses.
                var module = SearchFirstPossibleMlfb(article);
                if (null == module)
                {
                    continue;
                }

                var newArticle = CreateArticle(deviceItem, module.Mlfb);
                if (null == newArticle)
                {
                    continue;
                }

                var childItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();
                // An item without child items gets no accessories, but its network interfaces and
                // ports are built either way.
                if (childItems.Any())
                {
                    CreateAndPlugAccessoryItems(childItems, newArticle);
                }

                var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
                // Runs for every created article, after any accessories have been attached.
                BuildNetworkInterfacesAndPorts(device, interfaces, newArticle);
            }
        }

        private Article SearchFirstPossibleMlfb(Cyravex.Business.Model.IArticle article)
        {
            var allMlfB = ProductService.GetAllMlfb();
            var possibleMlfbs = TstStructureHelper.FilterMlfbs(article.Mlfb, allMlfB).ToList();
            if (false == possibleMlfbs.Any())
            {
                return null;
            }

            // Whether the imported number carries the mark decides which candidate is chosen
            // below.
            var hackFale = IsFailsafe(article.Mlfb);

            // Example: candidates P and Q, where only Q carries the mark. A marked import yields Q
            // and an unmarked import yields P. A marked import with no marked candidate falls back
            // to P.
            return new Article(hackFale ? possibleMlfbs.FirstOrDefault(mlfb => IsFailsafe(mlfb)) ?? possibleMlfbs.First() : possibleMlfbs.First());
        }

        private bool IsFailsafe(string mlfb)
        {
            // Needs at least 11 characters, because Substring throws for shorter strings; this
            // applies to the candidates checked above too.
            return mlfb.Substring(9, 2) == FailsafeMark;
        }

        private void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> accessoryItems, Article article)
        {
            foreach (var accessoryItem in accessoryItems)
            {
                var accessoryArticle = TstStructureHelper.GetDeviceItemArticle(accessoryItem);
                if (null == accessoryArticle)
                {
                    continue;
                }

                // Each child's order number is passed as a single-element sequence, so
                // AddAccessories is called once per resolvable child.
                DeviceFactory.AddAccessories(article, accessoryArticle.Mlfb.Yield());
            }
        }
    }
}
