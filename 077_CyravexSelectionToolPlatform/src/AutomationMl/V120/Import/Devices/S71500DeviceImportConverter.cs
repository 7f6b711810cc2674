/*
 * Imports S7-1500 stations, including HR devices, on top of the default converter. Accessory items
 * at device level are turned into unassigned articles first and then removed from the source
 * device before the base rack import runs. The CreateAndPlugDeviceItems override maps bundle order
 * numbers, plugs each module at its numeric position and passes child items on as accessories of
 * that module. For HR devices, the unplugged racks are afterwards linked as redundancy partners.
 * ConvertDevice then sets the HR property after the base conversion finishes.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model.Helper;
    using Cyravex.Business.SelectionTool.Services;
    using Aml.Apc.V120.Interface;
    using Aml.Apc.Common.Extensions;
    using Aml.Apc.Common.Interface;
    using Base.Prism.SelectionTool.Commands.Helpers;
    using Base.Services;
    using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
    using Helpers;
    using DevicePropertiesHelper = Cyravex.Base.Prism.SelectionTool.Commands.Helpers.DevicePropertiesHelper;

    internal class S71500DeviceImportConverter : DefaultDeviceImportConverter
    {
        public S71500DeviceImportConverter(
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

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            // This must run before base.AddRackWithItems, because the accessories it returns are
            // removed next and the base import works only on the remaining elements.
            var assignedAccessory = this.CreateAccessoriesUnassignedToRack(automationDevice);

            // This changes the passed-in AutomationML device, so later readers of it no longer
            // find these accessories.
            automationDevice.RemoveElements(assignedAccessory);

            base.AddRackWithItems(automationDevice, tstDevice);

            if (automationDevice.IsHrDevice())
            {
                var redundantPlacedRacks = tstDevice
                    .GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();

                // Rack 1 is the first rack with no plugged modules and rack 2 is the first rack
                // with modules, e.g. one empty rack and one populated rack give a single partner
                // connection. If all racks are empty or all are populated, no connection is made.
                var redundantPlacedRack1 = redundantPlacedRacks.FirstOrDefault(
                    rack => !rack.GetPluggedModules(LocalSolutionGraph).Any());

                var redundantPlacedRack2 = redundantPlacedRacks.FirstOrDefault(
                    rack => rack.GetPluggedModules(LocalSolutionGraph).Any());

                if (null != redundantPlacedRack1 && null != redundantPlacedRack2)
                {
                    var connection = new Connection
                    {
                        ConnectionType = "RedundancyPartner",
                    };

                    // The populated rack is passed before the empty one.
                    LocalSolutionGraph.Add(
                        connection,
                        redundantPlacedRack2,
                        redundantPlacedRack1);
                }
            }
        }

        private IEnumerable<IDeviceItem> CreateAccessoriesUnassignedToRack(IDevice automationDevice)
        {
            // Only direct children typed "Accessory" are collected. Items whose article can't be
            // resolved stay in the returned list, so they are removed from the device as well.
            var accessories = automationDevice.Elements.OfType<IDeviceItem>()
                .Where(p => p.DeviceItemType == "Accessory").ToList();

            foreach (var accessory in accessories)
            {
                var article = accessory.GetDeviceItemArticle();

                if (null == article)
                {
                    continue;
                }

                // Created without a rack or slot, so the accessory is not assigned to any rack.
                CreateArticle(accessory, article.Mlfb);
            }

            return accessories;
        }

        public override void ConvertDevice(IDevice automationDevice, Project tstProject)
        {
            base.ConvertDevice(automationDevice, tstProject);

            if (automationDevice.IsHrDevice())
            {
                // Runs only after the whole base conversion, and it acts on DeviceFactory rather
                // than on the converted device.
                DevicePropertiesHelper.SetHrProperty(DeviceFactory);
            }
        }

        protected override void CreateAndPlugDeviceItems(
            IEnumerable<IDeviceItem> deviceItems,
            Device device,
            Rack rack)
        {
            foreach (var deviceItem in deviceItems)
            {
                var article = deviceItem.GetDeviceItemArticle();

                if (null == article)
                {
                    continue;
                }

                // The order number is replaced on this Article object before the module is created
                // from it.
                article = ReplaceCpuBundles(article);

                // The position number is used as the slot name as-is, with no special handling of
                // 0, 1000 or 2000.
                var moduleArticle = CreateArticle(
                    rack,
                    deviceItem.PositionNumber.ToString(),
                    deviceItem,
                    article.Mlfb);

                var interfaces = deviceItem.GetDeviceItemInterfaces();

                BuildNetworkInterfacesAndPorts(device, interfaces, moduleArticle);

                var childItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();
                if (childItems.Any())
                {
                    // Child items are passed on as accessories of the new module rather than
                    // searched for boards.
                    CreateAndPlugAccessoryItems(childItems, moduleArticle);
                }
            }
        }

        private Article ReplaceCpuBundles(Article article)
        {
            // MapTiaPortalToTst decides the replacement, and the same Article instance is
            // returned, changed in place.
            article.Mlfb = BundleDefinition.MapTiaPortalToTst(article.Mlfb);

            return article;
        }
    }
}
