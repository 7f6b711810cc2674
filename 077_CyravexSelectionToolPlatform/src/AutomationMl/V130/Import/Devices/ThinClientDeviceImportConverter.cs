/*
 * Imports a thin client device from the items under its first AML element. Each direct device
 * item's order number is narrowed to catalogue candidates, and the first candidate becomes the
 * article. The item's child items are added as accessories, and its network interfaces and ports
 * are built. Items that fail any lookup are skipped and the loop carries on.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    /// <summary>
    /// The import converter for thin client devices.
    /// </summary>
    internal class ThinClientDeviceImportConverter : DeviceImportConverterBase
    {
        /// <summary>
        /// ThinClientDeviceImportConverter
        /// </summary>
        /// <param name="localSolutionGraph"></param>
        /// <param name="productService"></param>
        /// <param name="failsafeService"></param>
        /// <param name="accessoryTypeService"></param>
        /// <param name="deviceFactoryService">The DeviceFactoryService is needed for DeviceCreation via ElementId (Cx8x)</param>
        /// <param name="automationProject"></param>
        /// <param name="deviceTypeId"></param>
        public ThinClientDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
        {
        }

        /// <inheritdoc/>
        protected override void AddRackWithItems(IDevice automationDevice, Cyravex.Business.SelectionTool.Model.Device tstDevice)
        {
            var slot = automationDevice.Elements.FirstOrDefault();
            if (null == slot)
            {
                // With no elements the device gets no items, and elements after the first are
                // never read.
                return;
            }

            // Only direct children of type IDeviceItem are taken.
            var slotAndModules = slot.Elements.OfType<IDeviceItem>().ToList();
            CreateAndPlugDeviceItems(slotAndModules, tstDevice);
        }

        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
        {
            foreach (var deviceItem in deviceItems)
            {
                if (null == deviceItem)
                {
                    continue;
                }

                var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == article)
                {
                    continue;
                }

                // Null when filtering leaves no candidate.
                var module = SearchFirstPossibleMlfb(article);
                if (null == module)
                {
                    continue;
                }

                // A null result from the base creation skips accessories and interfaces for this
                // item.
                var newArticle = CreateArticle(deviceItem, module.Mlfb);
                if (null == newArticle)
                {
                    continue;
                }

                var childItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();
                // Called even with no child items; an empty list simply adds nothing.
                CreateAndPlugAccessoryItems(childItems, newArticle);
                var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
                // Runs for every created article, after its accessories.
                BuildNetworkInterfacesAndPorts(device,interfaces,newArticle);
            }
        }

        private Article SearchFirstPossibleMlfb(Cyravex.Business.Model.IArticle article)
        {
            var allMlfB = ProductService.GetAllMlfb();
            var possibleMlfbs = TstStructureHelper.FilterMlfbs(article.Mlfb, allMlfB).ToList();
            // The first candidate in the filtered list wins, so the helper's ordering decides the
            // result; no failsafe preference is applied here.
            return possibleMlfbs.Any() ? new Article(possibleMlfbs.First()) : null;
        }

        private void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> accessoryItems, Article article)
        {
            foreach (var accessoryItem in accessoryItems)
            {
                // A child item without an article is skipped without stopping the others.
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
