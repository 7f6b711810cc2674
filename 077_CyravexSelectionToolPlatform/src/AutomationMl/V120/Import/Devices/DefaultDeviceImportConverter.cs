/*
 * Converts an imported automation device into the tool's own device model by pairing the imported
 * racks with the device's racks and creating the plugged items on them. AddRackWithItems drives
 * the flow: it first tops up the device's racks to match the imported rack count, then walks the
 * racks in parallel by index. For each device item it creates a plugged article, then builds its
 * network interfaces and ports. Device items nested one level below that item are added as
 * accessories of the plugged article. Items that no article can be resolved for are skipped at
 * every level.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using System.Collections.Generic;
using System.Linq;
using ICommunicationInterface = Cyravex.Aml.Apc.V120.Interface.ICommunicationInterface;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    internal class DefaultDeviceImportConverter : DeviceImportConverterBase
    {
        public DefaultDeviceImportConverter(
            ISolutionGraph localSolutionGraph,
            IProductService productService,
            IFailsafeService failsafeService,
            IAccessoryTypeService accessoryTypeService,
            IDeviceFactoryService deviceFactoryService,
            IAutomationProject automationProject,
            string deviceTypeId)
            : base(
                localSolutionGraph,
                productService,
                failsafeService,
                accessoryTypeService,
                deviceFactoryService,
                automationProject,
                deviceTypeId)
        {
        }

        /// <summary>
        /// Makes one rack-adding call for each rack the device is short of. For example, 1 existing
        /// rack and 3 required gives two calls, while an existing count at or above the required
        /// count adds nothing.
        /// </summary>
        private void AddMissingRacks(Device device, int requiredRackCount)
        {
            var rackCount = GetRackCount(device);
            for (var i = rackCount; i < requiredRackCount; i++)
            {
                DeviceFactory.AddRackWithSlots();
            }
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            // The imported device's direct elements are taken as its racks, in order.
            var racks = ((IModelBase)automationDevice).Elements.ToList();
            var rackCount = racks.Count;
            AddMissingRacks(tstDevice, rackCount);

            // Read after the missing racks are added, so this list can line up with the imported
            // racks by position.
            var tstRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
            if (!tstRacks.Any())
            {
                return;
            }

            // Rack i of the imported device is paired with rack i of the device purely by list
            // order.
            for (var currentIndex = 0; currentIndex < rackCount; currentIndex++)
            {
                var currentDeviceItems = racks[currentIndex].Elements.OfType<IDeviceItem>();
                CreateAndPlugDeviceItems(currentDeviceItems, tstDevice, tstRacks[currentIndex]);
            }
        }

        protected void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> deviceItems, Article article)
        {
            foreach (var deviceItem in deviceItems)
            {
                var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == deviceItemArticle)
                {
                    continue;
                }

                // The single MLFB is wrapped in a one-element sequence because AddAccessories is
                // passed a sequence.
                DeviceFactory.AddAccessories(article, deviceItemArticle.Mlfb.Yield());
            }
        }

        protected virtual void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == deviceItemArticle)
                {
                    continue;
                }

                // The item's position number, as text, is the slot it is plugged into on the rack.
                var pos = deviceItem.PositionNumber.ToString();
                var plugedArticle = CreateArticle(rack, pos, deviceItem, deviceItemArticle.Mlfb);

                var iPorts = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
                BuildNetworkInterfacesAndPorts(device, iPorts, plugedArticle);

                // Only child elements that are device items are used, and they become accessories
                // of the article just plugged.
                var accessories = ((IModelBase)deviceItem).Elements.OfType<IDeviceItem>().ToList();
                if (accessories.Any())
                {
                    CreateAndPlugAccessoryItems(accessories, plugedArticle);
                }
            }
        }
    }
}
