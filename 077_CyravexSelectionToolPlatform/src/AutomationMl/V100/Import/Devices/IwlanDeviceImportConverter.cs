/*
 * Turns an AutomationML IWLAN device into a selection-tool device. Only the first device item
 * under the device's first element is converted into an order article that keeps the item's own
 * MLFB, and that item's communication interfaces become network interfaces and ports.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices
{
    internal class IwlanDeviceImportConverter : DeviceImportConverterBase
    {
        /// <summary>
        /// Creates a iwlan import converter.
        /// </summary>
        public IwlanDeviceImportConverter(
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
        /// With no element under the AML device nothing is added; the first element's direct device
        /// items are gathered, but only the first of them is used.
        /// </summary>
        protected override void AddRackWithItems(Cyravex.Aml.Apc.V100.Interface.IDevice automationDevice, Cyravex.Business.SelectionTool.Model.Device tstDevice)
        {
            var isa = automationDevice.Elements.FirstOrDefault();

            if (isa == null)
            {
                return;
            }

            var toplevelDeviceItems = isa.Elements.OfType<IDeviceItem>().ToList();
            CreateAndPlugDeviceItems(toplevelDeviceItems, tstDevice);
        }

        /// <summary>
        /// Any missing step, whether no item, no readable article or no created order article, ends
        /// conversion quietly and leaves the device without interfaces.
        /// </summary>
        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Cyravex.Business.SelectionTool.Model.Device device)
        {
            var firstDeviceItem = deviceItems.FirstOrDefault();

            if (firstDeviceItem == null)
            {
                return;
            }

            var artikle = TstStructureHelper.GetDeviceItemArticle(firstDeviceItem);

            if (null == artikle)
            {
                return;
            }

            var tstOrderArticle = CreateArticle(firstDeviceItem, artikle.Mlfb);
            SetEquipmentIdentifierFromAccessory(device, tstOrderArticle);

            if (null == tstOrderArticle)
            {
                return;
            }

            // Interfaces and ports come from the same first item and are attached to the order
            // article just created.
            var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(firstDeviceItem);
            BuildNetworkInterfacesAndPorts(device,communicationInterfaces, tstOrderArticle);
        }
    }
}
