/*
 * Picks a converter for each imported device by checking its head module's article number against
 * the articles of device type "SimocodeProV". A match uses SimocodeProVImportConverter, and
 * anything else uses SimocodeProSImportConverter. This includes a device with no head module, no
 * TypeIdentifier attribute, or no matching article number. A new converter is created for each
 * ConvertDevice call, with the wrapper's services passed through.
 */
using Cyravex.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Aml.Apc.V130.Interface;
using AutomationProject = Cyravex.Aml.Apc.Common.Interface.IAutomationProject;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    /// <summary>
    /// Wrapper class, which determines whether to use a <see cref="SimocodeProVImportConverter"/> or <see cref="SimocodeProSImportConverter"/> converter.
    /// </summary>
    class SimocodeImportConverterWrapper : ImportConverterBase
    {
        /// <summary>
        /// Kept only to pass on to the chosen converter, because the base constructor does not take
        /// these services.
        /// </summary>
        private readonly IFailsafeService _failsafeService;
        private readonly IDeviceFactoryService _deviceFactoryService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimocodeImportConverterWrapper" /> class.
        /// </summary>
        /// <param name="localSolutionGraph">The local solution graph.</param>
        /// <param name="productService">The price service API.</param>
        /// <param name="failsafeService">The failsafe service.</param>
        /// <param name="accessoryTypeService">The accessory type service.</param>
        /// <param name="deviceFactoryService">The device factory service.</param>
        /// <param name="automationProject">The automation project.</param>
        public SimocodeImportConverterWrapper(
            ISolutionGraph localSolutionGraph,
            IProductService productService,
            IFailsafeService failsafeService,
            IAccessoryTypeService accessoryTypeService,
            IDeviceFactoryService deviceFactoryService,
            AutomationProject automationProject) : base(localSolutionGraph, productService, accessoryTypeService, automationProject)
        {
            _failsafeService = failsafeService;
            _deviceFactoryService = deviceFactoryService;
        }

        #region public methods

        /// <summary>
        /// Converts the automation device.
        /// </summary>
        /// <param name="automationDevice">The automation device.</param>
        /// <param name="tstProject">The tst project.</param>
        public override void ConvertDevice(IDevice automationDevice, Project tstProject)
        {
            // The Pro S converter is the default, and the Pro V converter is used only when the
            // head module matches.
            if (IsProV(automationDevice))
            {
                new SimocodeProVImportConverter(LocalSolutionGraph, ProductService, _failsafeService, AccessoryTypeService, _deviceFactoryService, AutomationProject).ConvertDevice(automationDevice, tstProject);
                return;
            }

            new SimocodeProSImportConverter(LocalSolutionGraph, ProductService, _failsafeService, AccessoryTypeService, _deviceFactoryService, AutomationProject).ConvertDevice(automationDevice, tstProject);
        }

        #endregion

        #region private methods

        private bool IsProV(IDevice device)
        {
            // Searches the children of every top-level element and takes the first one marked as
            // the head module.
            var headModule = device.Elements.SelectMany(r => r.Elements).FirstOrDefault(IsHeadModule);
            if (headModule is null)
            {
                return false;
            }

            var mlfb = GetMlfbWithWildcards(headModule);
            if (mlfb is null)
            {
                return false;
            }

            // All articles of device type "SimocodeProV" are fetched here, and the device counts
            // as Pro V only when GetMatchingMlfb finds a match among them for the formatted
            // number.
            var firstMatchingArticle = ProductService.GetArticlesForDeviceType("SimocodeProV");
            var matchingMlfb = GetMatchingMlfb(mlfb, firstMatchingArticle);

            return matchingMlfb is not null;
        }

        private static string? GetMlfbWithWildcards(IModelBase headModule)
        {
            // Only the first TypeIdentifier attribute is used. A value that is not a string is
            // passed on to the helper as null.
            foreach (var attribute in headModule.Attributes)
            {
                if (attribute.Name != "TypeIdentifier")
                {
                    continue;
                }

                return TstStructureHelper.GetTstFormattedMlfb(attribute.Value as string);
            }

            return null;
        }

        private static bool IsHeadModule(IModelBase module)
        {
            // A module counts as the head module only when its DeviceItemType attribute has the
            // text value "HeadModule".
            return module.Attributes.Any(a => a.Name == "DeviceItemType" && a.Value.ToString() == "HeadModule");
        }
        #endregion
    }
}
