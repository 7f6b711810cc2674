/*
 * Decides for each device which of two Simocode converters performs the import. It looks across
 * all racks for the first element whose DeviceItemType attribute is "HeadModule". That element's
 * TypeIdentifier is formatted into an article number with wildcards and checked against the
 * article ids of device type "SimocodeProV". A match sends the device to the ProV converter; no
 * head module, no TypeIdentifier or no match sends it to the ProS converter. A new converter is
 * built for each device, sharing this wrapper's graph, services and project.
 */
using System.Linq;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using Cyravex.Base.Services;
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    internal class SimocodeImportConverterWrapper : ImportConverterBase
    {
        /// <summary>
        /// Held only to be passed to the concrete converters, since the base constructor does not
        /// take them.
        /// </summary>
        private readonly IFailsafeService _failsafeService;
        private readonly IDeviceFactoryService _deviceFactoryService;

        public SimocodeImportConverterWrapper(
            ISolutionGraph localSolutionGraph,
            IProductService productService,
            IFailsafeService failsafeService,
            IAccessoryTypeService accessoryTypeService,
            IDeviceFactoryService deviceFactoryService,
            IAutomationProject automationProject)
            : base(localSolutionGraph, productService, accessoryTypeService, automationProject)
        {
            _failsafeService = failsafeService;
            _deviceFactoryService = deviceFactoryService;
        }

        public override void ConvertDevice(IDevice automationDevice, Project tstProject)
        {
            if (IsProV(automationDevice))
            {
                new SimocodeProVImportConverter(LocalSolutionGraph, ProductService, _failsafeService, AccessoryTypeService, _deviceFactoryService, AutomationProject)
                    .ConvertDevice(automationDevice, tstProject);
            }
            else
            {
                new SimocodeProSImportConverter(LocalSolutionGraph, ProductService, _failsafeService, AccessoryTypeService, _deviceFactoryService, AutomationProject)
                    .ConvertDevice(automationDevice, tstProject);
            }
        }

        private bool IsProV(IDevice device)
        {
            // Searches the elements of every rack in order and takes the first head module found.
            var headModule = device.Elements
                .SelectMany(r => r.Elements)
                .FirstOrDefault(IsHeadModule);

            if (headModule is null)
            {
                return false;
            }

            var selectedMlfbWildcards = GetMlfbWithWildcards(headModule);
            if (selectedMlfbWildcards is null)
            {
                return false;
            }

            // A non-null result from GetMatchingMlfb counts as a match.
            var proVArticleIds = ProductService.GetArticlesForDeviceType("SimocodeProV", false);
            return GetMatchingMlfb(selectedMlfbWildcards, proVArticleIds) != null;
        }

        private static string GetMlfbWithWildcards(IModelBase headModule)
        {
            // Only the first attribute named TypeIdentifier is used.
            foreach (var headModuleAttribute in headModule.Attributes)
            {
                if (headModuleAttribute.Name == "TypeIdentifier")
                {
                    return TstStructureHelper.GetTstFormattedMlfb(
                        headModuleAttribute.Value as string);
                }
            }

            return null;
        }

        private static bool IsHeadModule(IModelBase module)
        {
            // An element counts as a head module when its DeviceItemType attribute's text is
            // exactly "HeadModule".
            return module.Attributes.Any(a => a.Name == "DeviceItemType" && a.Value.ToString() == "HeadModule");
        }
    }
}
