/*
 * Imports an AutomationML IWLAN device by taking the first device item under the device's first
 * element. A new article is created with the same MLFB as the item's existing article. Equipment
 * identifiers are then set from the accessory, and the item's communication interfaces are built
 * as network interfaces and ports on the new article. A missing element, item or existing article
 * ends the import of items silently.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    internal class IwlanDeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject,
        string deviceTypeId)
        : DeviceImportConverterBase(localSolutionGraph, productService, failsafeService, accessoryTypeService,
            deviceFactoryService, automationProject, deviceTypeId)
    {
        /// <summary>
        /// Only the device items directly under the first element are considered. Deeper levels and
        /// later elements are not read.
        /// </summary>
        protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
        {
            IModelBase? subDeviceOfDevice = automationDevice.Elements.FirstOrDefault();

            if (subDeviceOfDevice is null)
            {
                return;
            }

            List<IDeviceItem> deviceItems = subDeviceOfDevice.Elements.OfType<IDeviceItem>().ToList();

            CreateAndPlugDeviceItems(deviceItems, tstDevice);
        }

        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
        {
            IDeviceItem? iwlan = deviceItems.FirstOrDefault();
            if (null == iwlan!)
            {
                return;
            }

            Article? existingArticle = TstStructureHelper.GetDeviceItemArticle(iwlan);
            if (null == existingArticle!)
            {
                return;
            }

            // The MLFB is carried over unchanged from the existing article, so no catalog search
            // happens here, unlike the key panel import.
            Article? newArticle = CreateArticle(iwlan, existingArticle.Mlfb);

            SetEquipmentIdentifierFromAccessory(device, newArticle);

            if (null == newArticle!)
            {
                return;
            }

            IEnumerable<ICommunicationInterface> communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(iwlan);
            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, newArticle);
        }
    }
}
