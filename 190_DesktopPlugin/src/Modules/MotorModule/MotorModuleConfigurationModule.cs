/*
 * Creates and releases the configuration view model for a motor module device. On show, it finds
 * the device's group, looks up the axis for that group, and returns no view model if either is
 * missing. Otherwise it builds a ramp-up controller and a repair controller for that axis,
 * resolves the other services the view model needs, and initializes the view model before handing
 * it back. The axis is kept in a field between show and hide, and hide clears it, so each show
 * looks the axis up again.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
using Desktop.Converter.UI.Frontend.MotorModule.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.MotorModule
{
    internal class MotorModuleConfigurationModule : DeviceModuleBase
    {
        #region properties

        /// <summary>
        /// Passed unchanged into the view model on show, so it has to be assigned before the first
        /// show; until then it holds null despite the non-null type.
        /// </summary>
        public ISizerPluginPopUpService PopupService { get; set; } = null!;

        public ISizerNavigationService NavigationService { get; set; } = null!;

        public ISizerGlobalization Globalization { get; set; } = null!;

        #endregion

        /// <summary>
        /// Set by each successful show and cleared on hide; it is null while no view model is
        /// shown.
        /// </summary>
        private IAxis _axis;

        /// <inheritdoc />
        public override string GetTitle(CultureInfo culture)
        {
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Configure");
        }

        /// <inheritdoc />
        public override string Category => DeviceModuleTypes.ConfigurationType;

        /// <inheritdoc />
        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            // The shared helper handles the view model first, and only then is the axis reference
            // dropped.
            Plugin.SizerModuleHelper.HandleOnHide(viewModel);

            if (_axis != null)
            {
                // Clearing the reference means the module holds no axis after the page is hidden.
                _axis = null!;
            }
        }

        /// <inheritdoc />
        protected override INotifyPropertyChanged? OnShowViewModel(IReadOnlyDevice device)
        {
            var projectAdapter = Resolver.Resolve<IProject>();

            var parentGroup = device.GetGroup();
            // A device outside any group has no axis to configure, so the page shows nothing
            // instead of throwing.
            if(parentGroup == null)
            {
                return null;
            }

            // The axis is looked up through the group id, not the device id, because the device's
            // parent group identifies the axis.
            _axis = projectAdapter.GetAxis(parentGroup.Id);
            if (_axis == null)
            {
                return null;
            }

            // Both this ramp-up controller and the repair controller created below are bound to
            // the same axis instance as the view model.
            var rampUpController = Resolver.Resolve<IRampUpControllerFactory>().Create(_axis);

            // If the logging service resolves to null, the null-conditional call passes a null
            // logger to the view model.
            var viewModel = new MotorModuleConfigurationViewModel
                (Resolver.Resolve<IChangeObserver>(), PopupService,
                Resolver.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
                Resolver.Resolve<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>>(),
                Resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>(),
                Resolver.Resolve<IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>>(),
                _axis, Resolver.Resolve<ISizerDesktopGlobalization>(), Resolver.Resolve<IMotorData4ConverterDimensioningFactory>(),
                Resolver.Resolve<IMotorModuleDataFactory>(), Resolver.Resolve<IAxisDataForMMFactory>(), Resolver.Resolve<IConfigHelpDataFactory>(),
                Resolver.Resolve<ISizerNavigator>(), Resolver.Resolve<IDownloadableDatasheet>(), Resolver.Resolve<IConfigInputBuilderFactory>(),
                Resolver.Resolve<IMotorModuleInputFactory>(), Resolver.Resolve<IRepairMotorModuleConfigControllerFactory>().Create(_axis),
                rampUpController, Resolver.Resolve<IFeatureToggleState>(),
                Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"));
            // Initialize runs before the view model is returned, so it is set up by the time the
            // host displays it.
            viewModel.Initialize();
            return viewModel;
        }
    }
}
