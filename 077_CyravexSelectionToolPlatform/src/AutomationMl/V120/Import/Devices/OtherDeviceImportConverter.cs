/*
 * Imports a GSD-based device from an AutomationML project by copying the type identifiers of the
 * device, its rack and its head module onto the tool's Device as properties. It then creates one
 * article for the head module and attaches that module's communication interfaces and ports to it.
 * Non-GSD devices are skipped entirely. Each later stage stops quietly when the rack or head
 * module is missing, so a device can end up with only some of its properties set.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    using System.Collections.Generic;
    using System.Linq;
    using Base.Services;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Services;
    using Aml.Apc.V120.Interface;
    using Aml.Apc.Common.Interface;
    using Helpers;

    internal class OtherDeviceImportConverter : DeviceImportConverterBase
    {
        public OtherDeviceImportConverter(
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
            // Returns without touching tstDevice for non-GSD devices, so no article or property is
            // created for them.
            if (!automationDevice.IsGsdDevice())
            {
                return;
            }

            // This runs before the rack lookup, so the device type identifier is recorded even
            // when no rack or head module exists.
            SetGsdDeviceTypeIdentifier(tstDevice, automationDevice);

            // Only the first device item at this level is treated as the rack, and any further
            // items are ignored.
            var rackElement = automationDevice.Elements.OfType<IDeviceItem>().FirstOrDefault();

            if (rackElement == null)
            {
                return;
            }

            SetGsdRackTypeIdentifier(tstDevice, rackElement);

            // Only the rack's direct device items are searched, so modules nested deeper are never
            // found as head modules.
            var headModule = TryGetHeadModule(rackElement.Elements.OfType<IDeviceItem>().ToList());

            if (headModule == null)
            {
                return;
            }

            // The returned article becomes the owner of the interfaces and ports built at the end
            // of this method.
            var headModuleArticle = CreateArticle(headModule, "TST_0000028");

            SetGsdHeadModuleTypeIdentifier(tstDevice, headModule);
            SetGsdHeadModuleName(tstDevice, headModule);
            SetGsdHeadModuleTypeName(tstDevice, headModule);

            // Only interfaces placed directly under the head module are taken.
            var interfaces = headModule.Elements.OfType<ICommunicationInterface>();
            BuildNetworkInterfacesAndPorts(tstDevice, interfaces, headModuleArticle);
        }

        private static void SetGsdDeviceTypeIdentifier(Device tstDevice, IDevice automationDevice)
        {
            var deviceType = automationDevice.TypeIdentifier;

            // A null or empty identifier leaves the property unset rather than storing an empty
            // value.
            if (string.IsNullOrEmpty(deviceType))
            {
                return;
            }

            tstDevice.SetAutomationMlGsdDeviceTypeIdentifierProperty(deviceType);
        }

        /// <summary>
        /// Unlike the identifier setters, this has no empty check, so a null or empty name is still
        /// passed to SetProperty.
        /// </summary>
        private static void SetGsdHeadModuleName(Device tstDevice, IDeviceItem headModule)
            => tstDevice.SetProperty(
                "AutomationMlGsdHeadModuleName",
                headModule.Name,
                true);

        private static void SetGsdHeadModuleTypeIdentifier(
            Device tstDevice,
            IDeviceItem headModule)
        {
            var typeIdentifier = headModule.TypeIdentifier;

            if (string.IsNullOrEmpty(typeIdentifier))
            {
                return;
            }

            tstDevice.SetAutomationMlGsdHeadModuleIdentifierProperty(typeIdentifier);
        }

        private static void SetGsdHeadModuleTypeName(Device tstDevice, IDeviceItem headModule)
            => tstDevice.SetProperty(
                "AutomationMlGsdHeadModuleTypeName",
                headModule.TypeName,
                true);

        private static void SetGsdRackTypeIdentifier(Device tstDevice, IDeviceItem rackElement)
        {
            var rackTypeIdentifier = rackElement.TypeIdentifier;

            if (string.IsNullOrEmpty(rackTypeIdentifier))
            {
                return;
            }

            tstDevice.SetAutomationMlGsdRackTypeIdentifierProperty(rackTypeIdentifier);
        }

        /// <summary>
        /// Picks the first item typed "HeadModule" that has a non-empty type identifier. It returns
        /// null when none matches, which ends AddRackWithItems.
        /// </summary>
        private static IDeviceItem? TryGetHeadModule(IEnumerable<IDeviceItem> rackElements)
            => rackElements.FirstOrDefault(item => !string.IsNullOrEmpty(item.TypeIdentifier)
                && item.DeviceItemType == "HeadModule");
    }
}
