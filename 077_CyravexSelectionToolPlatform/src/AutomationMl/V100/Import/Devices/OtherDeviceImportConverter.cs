/*
 * Converts generic AutomationML devices but acts only on GSD devices. For those, the device, rack
 * and head-module type data are recorded as device properties. One order article with the fixed
 * MLFB "TST_0000028" is created for the head module, and network interfaces and ports are built
 * from the head module's communication interfaces. Non-GSD devices get no rack items.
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
using ICommunicationInterface = Cyravex.Aml.Apc.V100.Interface.ICommunicationInterface;

#nullable enable

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices
{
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

        /// <summary>
        /// Here the rack is the first device item directly under the AML device, not under its
        /// first element, and the head module is searched among the rack's direct items.
        /// </summary>
        protected override void AddRackWithItems(IDevice automationDevice, Cyravex.Business.SelectionTool.Model.Device tstDevice)
        {
            if (!AutomationMlStructureHelper.IsGsdDevice(automationDevice))
            {
                return;
            }

            // Set Gsd Device information
            SetGsdDeviceTypeIdentifier(tstDevice, automationDevice);

            var hardwareCatalogBase = automationDevice.Elements.OfType<IDeviceItem>().FirstOrDefault();

            // Requires hardware catalog
            if (hardwareCatalogBase == null)
            {
                return;
            }

            // The rack identifier is stored before the head-module lookup, so it is kept even when
            // no head module follows.
            SetGsdRackTypeIdentifier(tstDevice, hardwareCatalogBase);
            var headModule = TryGetHeadModule(hardwareCatalogBase.Elements.OfType<IDeviceItem>().ToList());

            if (headModule == null)
            {
                return;
            }

            // The article uses the fixed MLFB whatever the head module's type; the properties set
            // next record what the head module actually is.
            var creduArticle = CreateArticle(headModule, "TST_0000028");
            SetGsdHeadModuleTypeIdentifier(tstDevice, headModule);
            SetGsdHeadModuleName(tstDevice, headModule);
            SetGsdHeadModuleTypeName(tstDevice, headModule);
            var communicationInterfaces = headModule.Elements.OfType<ICommunicationInterface>();

            BuildNetworkInterfacesAndPorts(tstDevice, communicationInterfaces, creduArticle);
        }

        /// <summary>
        /// Null or empty identifiers are skipped so no empty property is written; the rack and
        /// head-module identifiers follow the same rule, while the head-module name and type name
        /// are always set.
        /// </summary>
        private static void SetGsdDeviceTypeIdentifier(Cyravex.Business.SelectionTool.Model.Device tstDevice, IDevice automationDevice)
        {
            var gsdDeviceTypeIdentifier = automationDevice.TypeIdentifier;

            if (string.IsNullOrEmpty(gsdDeviceTypeIdentifier))
            {
                return;
            }

            AutomationMlStructureHelper.SetAutomationMlGsdDeviceTypeIdentifierProperty(tstDevice, gsdDeviceTypeIdentifier);
        }

        private static void SetGsdHeadModuleName(Cyravex.Business.SelectionTool.Model.Device tstDevice, IDeviceItem headModule)
        {
            tstDevice.SetProperty("AutomationMlGsdHeadModuleName", headModule.Name);
        }

        private static void SetGsdHeadModuleTypeIdentifier(Cyravex.Business.SelectionTool.Model.Device tstDevice, IDeviceItem headModule)
        {
            var gsdHeadModuleIdentifier = headModule.TypeIdentifier;

            if (string.IsNullOrEmpty(gsdHeadModuleIdentifier))
            {
                return;
            }

            AutomationMlStructureHelper.SetAutomationMlGsdHeadModuleIdentifierProperty(tstDevice, gsdHeadModuleIdentifier);
        }

        private static void SetGsdHeadModuleTypeName(Cyravex.Business.SelectionTool.Model.Device tstDevice, IDeviceItem headModule)
        {
            tstDevice.SetProperty("AutomationMlGsdHeadModuleTypeName", headModule.TypeName);
        }

        private static void SetGsdRackTypeIdentifier(Cyravex.Business.SelectionTool.Model.Device tstDevice, IDeviceItem rackElement)
        {
            var gsdRackTypeIdentifier = rackElement.TypeIdentifier;

            if (string.IsNullOrEmpty(gsdRackTypeIdentifier))
            {
                return;
            }

            AutomationMlStructureHelper.SetAutomationMlGsdRackTypeIdentifierProperty(tstDevice, gsdRackTypeIdentifier);
        }

        /// <summary>
        /// A head module needs a non-empty TypeIdentifier and DeviceItemType exactly "HeadModule";
        /// the first such item wins, and null means no article or interfaces are created.
        /// </summary>
        private static IDeviceItem? TryGetHeadModule(IEnumerable<IDeviceItem> rackElements)
        {
            var headModule = rackElements.FirstOrDefault(item =>
                !string.IsNullOrEmpty(item.TypeIdentifier) && item.DeviceItemType == "HeadModule");

            return headModule;
        }
    }
}
