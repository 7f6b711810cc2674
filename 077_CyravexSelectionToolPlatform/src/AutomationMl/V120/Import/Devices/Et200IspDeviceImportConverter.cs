/*
 * Imports an ET200iSP device from AutomationML by plugging its modules into the device's single
 * rack. AddRackWithItems takes the first element of the automation device and the first unplugged
 * rack, and stops if either is missing. It then hands that element's child device items to
 * CreateAndPlugDeviceItems. That method first plugs a fixed default module into the rack's first
 * slot, then matches each item to a slot by name. For each match it creates the article, network
 * interfaces, equipment identifier and default accessories.
 */
using Cyravex.SelectionTool.Platform.Logging;
using Cyravex.Annotations;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using IspHelper = Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    /// <summary>
    /// The ET200iSP device is the only device that always counts the slots from 1 to 12.
    /// The modules in slot 0 (Interface and CPU) don't get added as device items and are added at the position 0.
    /// A default power supply is always added to the first slot.
    /// </summary>
    [WithLogging(ClassNameAndTimingLoggingEnabled = true)]
    [UsedImplicitly]
    internal class Et200IspDeviceImportConverter : DeviceImportConverterBase
    {
        public Et200IspDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) :
            base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
        {
        }

        /// <summary>
        /// Creates the module by its fixed order number and plugs it before the article's
        /// interfaces and ports are set.
        /// </summary>
        private void AddDefaultPowerSupply(Slot slot)
        {
            var powerSupply = SolutionFactory.CreateModule("6ES7138-7EA01-0AA0");
            slot.Add(powerSupply, LocalSolutionGraph);
            powerSupply.SetNetworkInterfacesAndPortsToArticle(LocalSolutionGraph, ProductService);
        }

        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            // Only the first element is read; its children are treated as the rack's modules.
            var deviceItemBase = automationDevice.Elements.FirstOrDefault();
            if (null == deviceItemBase) return; //nothing to do
            var rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
            if (null == rack) return; //nothing to do

            var deviceItems = deviceItemBase.Elements.OfType<IDeviceItem>();
            CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
        }

        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            // Collected once so the default module and every name lookup use the same slot list;
            // First throws if the rack has no slots.
            var slots = rack.GetSlots(LocalSolutionGraph, false)
                            .ToList();
            //add power supply first
            AddDefaultPowerSupply(slots.First());

            foreach (var deviceItem in deviceItems)
            {
                var slotPosition = deviceItem.PositionNumber;
                // Slot names are matched as strings, so the position must get the same zero
                // padding as the rack's slot names or no slot is found.
                var slotName = slotPosition.GetPreZeroFilledSlotName();
                var article = deviceItem.GetDeviceItemArticle();
                if (null == article) //article is not in siemens database - skipping
                    continue;
                // A position with no slot of that name in the rack is dropped silently.
                var tstSlot = slots.FirstOrDefault(s => s.Name == slotName);
                if (null == tstSlot) //slot not found - skipping
                    continue;
                var newArticle = CreateArticle(rack, tstSlot.Name, deviceItem, article.Mlfb);
                // An interface module is cast to ICommunicationInterface and used as its own
                // single interface; the cast throws if the item does not implement it.
                var interfaces = IspHelper.IsInterfaceModule(ProductService, newArticle.Mlfb)
                                     ? ((ICommunicationInterface)deviceItem).Yield()
                                     : deviceItem.GetDeviceItemInterfaces();
                BuildNetworkInterfacesAndPorts(device, interfaces, newArticle);
                // Runs after the interfaces are built, once the article exists in the rack.
                SetEquipmentIdentifierFromDeviceItem(newArticle, deviceItem);
                DeviceFactory.AddDefaultAccessories(newArticle);
            }
        }
    }
}
