/*
 * Converts an imported automation device's racks and device items into the selection tool's device
 * model. AddRackWithItems first adds racks until the tool device has as many as the imported
 * device has elements. It then pairs each imported rack with a tool rack by index. For each device
 * item it creates an article at the item's position number and builds its network interfaces and
 * ports. Items nested one level below it are attached to that article as accessories.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices
{
    internal class DefaultDeviceImportConverter : DeviceImportConverterBase
    {
        public DefaultDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
        {
        }

        private void AddMissingRacks(Device device, int requiredRackCount)
        {
            // Counting starts at the device's current rack count, so nothing is added when it
            // already has enough. For example, 1 existing rack and 3 required means two calls.
            for (int i = GetRackCount(device); i < requiredRackCount; i++)
            {
                DeviceFactory.AddRackWithSlots();
            }
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            var automationRacks = automationDevice.Elements.ToList();
            var rackCount = automationRacks.Count();
            AddMissingRacks(tstDevice, rackCount);
            // Racks are paired by position: imported rack i fills tool rack i.
            var tstRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
            // Returns without plugging anything when the device has no unplugged racks.
            if (!tstRacks.Any()) return;

            for (int i = 0; i < rackCount; i++)
            {
                var deviceItems = automationRacks[i].Elements.OfType<IDeviceItem>();
                CreateAndPlugDeviceItems(deviceItems, tstDevice, tstRacks[i]);
            }
        }

        protected void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> deviceItems, Article article)
        {
            foreach (var item in deviceItems)
            {
                var accessoryArticle = TstStructureHelper.GetDeviceItemArticle(item);

                // Items whose article cannot be resolved are skipped.
                if (null == accessoryArticle)
                {
                    continue;
                }

                // Each accessory is added on its own, as a one-element sequence of its Mlfb.
                DeviceFactory.AddAccessories(article,
                                                      accessoryArticle.Mlfb.Yield());
            }
        }

        protected virtual void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            foreach (IDeviceItem deviceItem in deviceItems)
            {
                var deviceArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == deviceArticle) continue;

                // The imported position number, as a string, becomes the slot the article is
                // created in.
                var newSlot = deviceItem.PositionNumber;
                var tstArticle = CreateArticle(rack, newSlot.ToString(), deviceItem, deviceArticle.Mlfb);
                var networkInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
                BuildNetworkInterfacesAndPorts(device, networkInterfaces, tstArticle);
                var subDeviceItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();

                // Nested items become accessories of the new article. Items below them are not
                // visited.
                if (subDeviceItems.Any())
                {
                    CreateAndPlugAccessoryItems(subDeviceItems, tstArticle);
                }
            }
        }
    }
}
