/*
 * Converts an imported automation device's racks and device items into the selection-tool device
 * model. AddRackWithItems first tops up the local device's racks so there are as many as the
 * automation device has. It then walks each automation rack's items in order. For each item that
 * resolves to an article, it creates the article in its slot, builds its network interfaces, and
 * plugs that item's child items in as accessories.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices
{
    internal class DefaultDeviceImportConverter : DeviceImportConverterBase
    {
        public DefaultDeviceImportConverter(ISolutionGraph localSolutionGraph,
                                            IProductService productService,
                                            IFailsafeService failsafeService,
                                            IAccessoryTypeService accessoryTypeService,
                                            IDeviceFactoryService deviceFactoryService,
                                            IAutomationProject automationProject,
                                            string deviceTypeId)
            : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
        {
        }

        /// <summary>
        /// Adds racks through DeviceFactory until the count reaches requiredRackCount; for example,
        /// with 1 existing rack and 3 required, it adds two. If the device already has that many or
        /// more, nothing is added.
        /// </summary>
        private void AddMissingRacks(Device device, int requiredRackCount)
        {
            int currentRackCount = GetRackCount(device);

            for (var i = currentRackCount; i < requiredRackCount; i++)
            {
                DeviceFactory.AddRackWithSlots();
            }
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            var aRacks = ((IModelBase)automationDevice).Elements.ToList();
            var rackCount = aRacks.Count;

            // Racks are added before the local rack list is read, so the list below already
            // includes the new ones.
            AddMissingRacks(tstDevice, rackCount);

            var tstRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();

            if (!tstRacks.Any())
            {
                return;
            }

            // Pairs automation rack i with local rack i by position, so the local list must hold
            // at least rackCount entries in the same order.
            for (var i = 0; i < rackCount; i++)
            {
                var aDeviceItems = aRacks[i].Elements.OfType<IDeviceItem>();
                CreateAndPlugDeviceItems(aDeviceItems, tstDevice, tstRacks[i]);
            }
        }

        protected void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> deviceItems, Article article)
        {
            foreach (var deviceItem in deviceItems)
            {
                var accessoryArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);

                // Child items that resolve to no article add no accessory.
                if (null != accessoryArticle)
                {
                    DeviceFactory.AddAccessories(article, accessoryArticle.Mlfb.Yield());
                }
            }
        }

        /// <summary>
        /// Items that resolve to no article are skipped, and so are all of their child items.
        /// </summary>
        protected virtual void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var placeHolder = TstStructureHelper.GetDeviceItemArticle(deviceItem);

                if (null != placeHolder)
                {
                    var slot = deviceItem.PositionNumber;
                    // The item's PositionNumber, as text, becomes the slot the article is plugged
                    // into.
                    var article = CreateArticle(rack, slot.ToString(), deviceItem, placeHolder.Mlfb);
                    var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
                    BuildNetworkInterfacesAndPorts(device, interfaces, article);

                    // Only direct children become accessories of this article; accessory handling
                    // does not descend further.
                    var accessories = ((IModelBase)deviceItem).Elements.OfType<IDeviceItem>().ToList();

                    if (accessories.Any())
                    {
                        CreateAndPlugAccessoryItems(accessories, article);
                    }
                }
            }
        }
    }
}
