/*
 * Provides the configuration view for a frequency converter device. Showing it looks up the axis
 * for the device's group and returns no view model when either the group or the axis is missing.
 * It then builds a ramp-up controller, a multi-axis dialog service and a repair controller for
 * that axis. These go, with many resolver services, into a ConfigurationViewModel that is
 * initialized before it is returned. Hiding runs the shared hide helper and clears the stored
 * axis, so each show works on a freshly looked-up axis.
 */
using System.ComponentModel;
using System.Globalization;

using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Commons.Help;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels;
using Desktop.Multiaxis.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Siemens.Sizer.Logging.Interfaces;
using Bravaza.ECS.SizerAdapter;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Plugin.Modules.FrequencyConverter
{
    internal class FrequencyConverterConfigurationModule : DeviceModuleBase
    {
        #region Private Fields
        /// <summary>
        /// Axis of the device being shown; it is set in OnShowViewModel and reset to null in
        /// OnHideViewModel.
        /// </summary>
        private IAxis? _axis;
        #endregion
        /// <summary>
        /// Handed to the view model as-is rather than resolved, so the view model receives whatever
        /// was assigned here, including null.
        /// </summary>
        public ISizerPluginPopUpService PopupService { get; set; }
        public ISizerNavigationService NavigationService { get; set; }

        /// <summary>
        /// The culture argument is not used; the title is the translation of a fixed key taken from
        /// the resolved globalization service.
        /// </summary>
        public override string GetTitle(CultureInfo culture)
        {
            var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            return globalization.GetTranslatedText("ID_Configure");
        }

        public override string Category => DeviceModuleTypes.ConfigurationType;

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);

            if (_axis != null)
            {
                // Dropping the reference ensures a later show reads the axis from the project
                // again rather than keeping the previous one.
                _axis = null;
            }
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            var project = Resolver.Resolve<IProject>();
            var group = device.GetGroup();
            // A device with no group, or whose group has no axis, yields a null view model rather
            // than an exception.
            if (group == null) return null;

            _axis = project.GetAxis(group.Id);
            if (_axis == null) return null;

            // 1. Controller für RampUp erstellen
            var rampUpControllerFactory = Resolver.Resolve<IRampUpControllerFactory>();
            // The ramp-up controller is created anew on every show and is tied to this axis only.
            var rampUpController = rampUpControllerFactory.Create(_axis);

            // 2. Den neuen Dialog-Service instanziieren
            var popUpService = new MultiAxisDialogs(
                Resolver.Resolve<ISizerPluginPopUpService>(),
                Resolver.Resolve<ISizerGlobalization>(),
                Resolver.Resolve<IProject>(),
                Resolver.Resolve<ICommonAxisTransformController>()
            );

            // The repair controller comes from casting the resolved factory to
            // IRepairConfigControllerFactory and calling Create with the axis. The cast throws
            // InvalidCastException if the resolved object does not implement that interface. The
            // logger argument is null when no ISizerLogging resolves.
            var viewModel = new ConfigurationViewModel(
                Resolver.Resolve<IChangeObserver>(),
                PopupService,
                Resolver.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
                Resolver.Resolve<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>>(),
                Resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>(),
                Resolver.Resolve<IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult>>(),
                Resolver.Resolve<ISS_DEV_GetDetails4Developer>(),
                _axis,
                Resolver.Resolve<ISizerDesktopGlobalization>(),
                Resolver.Resolve<IMotorData4ConverterDimensioningFactory>(),
                Resolver.Resolve<IFreqConvDataFactory>(),
                Resolver.Resolve<IConfigHelpDataFactory>(),
                Resolver.Resolve<ISizerNavigator>(),
                Resolver.Resolve<IDownloadableDatasheet>(),
                Resolver.Resolve<IConfigInputBuilderFactory>(),
                Resolver.Resolve<IDimensioningSpecificationsFactory>(),
                ((IRepairConfigControllerFactory)Resolver.Resolve<IRepairFreqConfConfigControllerFactory>()).Create(_axis),
                rampUpController,
                Resolver.Resolve<IFeatureToggleState>(),
                popUpService,
                Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller")
            );

            // Initialize runs before the view model is returned, so the caller gets an already
            // initialized instance.
            viewModel.Initialize();
            return viewModel;
        }
    }
}
