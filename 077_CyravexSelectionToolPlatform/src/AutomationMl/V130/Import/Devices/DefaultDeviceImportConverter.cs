/*
 * Converts an imported automation device into the tool's device model. Each top-level element of
 * the automation device is paired with a rack, and racks are added first when too few exist. Each
 * of the element's device items then becomes an article at its position number, gets its network
 * interfaces and ports built, and receives its nested device items as accessories. The solution
 * graph, factory and services all come from the base class.
 */
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    #region Using


    using Helpers;
    using System.Collections.Generic;


    using IAutomationProject = Aml.Apc.Common.Interface.IAutomationProject;
    using IDevice = Aml.Apc.V130.Interface.IDevice;
    using IDeviceItem = Aml.Apc.V130.Interface.IDeviceItem;

    #endregion

    internal class DefaultDeviceImportConverter : DeviceImportConverterBase
    {
        #region Construction

        public DefaultDeviceImportConverter(
            ISolutionGraph localSolutionGraph,
            IProductService productService,
            IFailsafeService failsafeService,
            IAccessoryTypeService accessoryTypeService,
            IDeviceFactoryService deviceFactoryService,
            IAutomationProject automationProject,
            string deviceTypeId)
            : base(localSolutionGraph,
            productService,
            failsafeService,
            accessoryTypeService,
            deviceFactoryService,
            automationProject,
            deviceTypeId) { }

        #endregion

        /// <summary>
        /// Only adds racks and never removes any. For example, with 1 existing rack and 3 required,
        /// the loop runs for i = 1 and 2 and adds two racks.
        /// </summary>
        private void AddMissingRacks(Device device, int requiredRackCount)
        {
            var currentRackCount = GetRackCount(device);
            for (var i = currentRackCount; i < requiredRackCount; i++)
            {
                DeviceFactory.AddRackWithSlots();
            }
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            var automationModules = automationDevice.Elements.ToList();
            var numberOfAutomationModules = automationModules.Count;

            // Runs before the racks are read, so the list below should already hold one rack per
            // automation module.
            AddMissingRacks(tstDevice, numberOfAutomationModules);

            // Automation module N is paired with the unplugged rack at index N of this list. If
            // the list is empty, nothing is plugged at all.
            var racks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
            if (!racks.Any()) return;

            for (var indexRack = 0; indexRack < numberOfAutomationModules; indexRack++)
            {
                var deviceItems = automationModules[indexRack].Elements.OfType<IDeviceItem>();
                CreateAndPlugDeviceItems(deviceItems, tstDevice, racks[indexRack]);
            }
        }

        protected void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> deviceItems, Article article)
        {
            foreach (var deviceItem in deviceItems)
            {
                var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);

                // Items whose article cannot be resolved add no accessory and are skipped.
                if (null == deviceItemArticle) continue;

                // Yield wraps the single order number as a one-element sequence for
                // AddAccessories.
                DeviceFactory.AddAccessories(article, deviceItemArticle.Mlfb.Yield());
            }
        }

        protected virtual void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                // An unresolved item is skipped together with its interfaces and its nested items.
                if (null == deviceItemArticle) continue;

                // The position number is read through the V100 interface and becomes the slot key
                // on the rack.
                var index = ((Aml.Apc.V100.Interface.IDeviceItem)deviceItem).PositionNumber;
                var article = CreateArticle(rack, index.ToString(), deviceItem, deviceItemArticle.Mlfb);
   
                var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
                BuildNetworkInterfacesAndPorts(device, communicationInterfaces, article);

                // Nested device items are attached to this article as accessories, not plugged
                // into their own slots.
                var accessories = deviceItem.Elements.OfType<IDeviceItem>().ToList();
                if (accessories.Any())
                {
                    CreateAndPlugAccessoryItems(accessories, article);
                }
            }
        }
    }
}
