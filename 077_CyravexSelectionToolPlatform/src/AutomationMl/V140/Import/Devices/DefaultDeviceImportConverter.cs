/*
 * Imports an automation device's rack and slot structure into a selection tool device. The base
 * converter calls AddRackWithItems, which first tops up the device's rack count through
 * DeviceFactory and then pairs each automation rack with the device's unplugged rack at the same
 * index. For every device item in a rack, CreateAndPlugDeviceItems creates an article at the
 * item's position number and builds its network interfaces and ports. Any child items of that item
 * are added to the new article as accessories.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices
{
    /// <summary>
    /// Default converter that imports device topologies.
    /// </summary>
    /// <seealso cref="Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices.DeviceImportConverterBase" />
    internal class DefaultDeviceImportConverter : DeviceImportConverterBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultDeviceImportConverter"/> class.
        /// </summary>
        /// <param name="localSolutionGraph">The local solution graph.</param>
        /// <param name="productService">The product service.</param>
        /// <param name="failsafeService">The failsafe service.</param>
        /// <param name="accessoryTypeService">The accessory type service.</param>
        /// <param name="deviceFactoryService">The device factory service.</param>
        /// <param name="automationProject">The automation project.</param>
        /// <param name="deviceTypeId">The device type identifier.</param>
        public DefaultDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
        {
        }

        #endregion Constructor

        #region Private methods

        /// <summary>
        /// Adds racks until the count reported by GetRackCount reaches requiredRackCount; surplus
        /// racks are never removed.
        /// </summary>
        private void AddMissingRacks(Device device, int requiredRackCount)
        {
            // Example: a device with 1 rack and a required count of 3 runs the loop twice and
            // gains 2 racks, while a device that already has 4 racks gains none.
            for (int rackIdx = GetRackCount(device); rackIdx < requiredRackCount; rackIdx++)
            {
                DeviceFactory.AddRackWithSlots();
            }
        }

        #endregion Private methods

        #region Protected methods

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            // The direct elements of the automation device are treated as its racks, in order.
            List<IModelBase> automationRacks = ((IModelBase)automationDevice).Elements.ToList();
            int automationRackCount = automationRacks.Count;

            // Racks must be added before the unplugged racks are read below, so that the list has
            // a rack for each automation rack index.
            AddMissingRacks(tstDevice, automationRackCount);

            List<Rack> tstRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();

            // A device with no unplugged racks gets no items, even if the automation device lists
            // racks.
            if (!tstRacks.Any())
            {
                return;
            }

            for (int rackIdx = 0; rackIdx < automationRackCount; rackIdx++)
            {
                IEnumerable<IDeviceItem> deviceItems = automationRacks[rackIdx].Elements.OfType<IDeviceItem>();

                // The automation rack at index rackIdx fills the device rack at the same index in
                // tstRacks.
                CreateAndPlugDeviceItems(deviceItems, tstDevice, tstRacks[rackIdx]);
            }
        }

        /// <summary>
        /// Each child item that resolves to an article contributes its Mlfb as an accessory of the
        /// given article; items with no article are skipped, and their own children are not
        /// visited.
        /// </summary>
        protected void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> deviceItems, Article article)
        {
            foreach (IDeviceItem deviceItem in deviceItems)
            {
                Article accessoryArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == accessoryArticle)
                {
                    continue;
                }

                // The single Mlfb is passed through Yield because AddAccessories takes a sequence.
                DeviceFactory.AddAccessories(article, accessoryArticle.Mlfb.Yield());
            }
        }

        protected virtual void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            foreach (IDeviceItem deviceItem in deviceItems)
            {
                Article article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == article)
                {
                    continue;
                }

                // The position number is read through the V100 interface and becomes the slot
                // name; position 3 yields slot "3".
                int slotNumber = ((Cyravex.Aml.Apc.V100.Interface.IDeviceItem)deviceItem).PositionNumber;
                Article subArticle = CreateArticle(rack, slotNumber.ToString(), deviceItem, article.Mlfb);
                IEnumerable<ICommunicationInterface> subArticleIfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
                BuildNetworkInterfacesAndPorts(device, subArticleIfaces, subArticle);

                // Only the direct child items of a slot item are collected, and they become
                // accessories rather than slots.
                List<IDeviceItem> subModulesPerSlot = ((IModelBase)deviceItem).Elements.OfType<IDeviceItem>().ToList();

                if (subModulesPerSlot.Any())
                {
                    CreateAndPlugAccessoryItems(subModulesPerSlot, subArticle);
                }
            }
        }

        #endregion Protected methods
    }
}
