/*
 * Supplies the configuration page for a device. When the page is shown, it finds the device's axis
 * in the project and resolves the shared configuration services and factories. It then builds one
 * of three configuration view models according to the axis kind: the drive system view model for
 * drive-system axes, the geared view model for integrated axes with an enabled planetary direct
 * gearbox, and the plain motor view model for integrated axes whose gearbox is disabled. The
 * chosen view model is initialized before it is returned, and hiding it is handed to the shared
 * module helper.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Logging;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.DriveSystem;
using Desktop.Motor.UI.Backend.GearedMotor;
using Desktop.Motor.UI.Frontend.DriveSystemViewModels;
using Desktop.Motor.UI.Frontend.GearViewModels;
using Desktop.Motor.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Plugin.Modules.DriveSystem
{
    /// <summary>
    /// A new view model is built from freshly resolved services on every show, so this class keeps
    /// no page state between shows.
    /// </summary>
    internal class DriveSystemConfigurationModule : DeviceModuleBase
    {
        /// <summary>
        /// Set from outside and passed unchanged into whichever view model is built; if it is still
        /// unset when the page is shown, null is passed on.
        /// </summary>
        public ISizerPluginPopUpService PopupService { get; set; }
        public ISizerGlobalization Globalization { get; set; }

        public override string Category => DeviceModuleTypes.ConfigurationType;
        
        /// <summary>
        /// The culture argument is not consulted; the title is looked up by the "ID_Configure" key
        /// through the resolved desktop globalization service, which must also implement
        /// ISizerGlobalization or the cast throws.
        /// </summary>
        public override string GetTitle(CultureInfo culture)
        {
            var sizerGlobalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            return ((ISizerGlobalization) sizerGlobalization).GetTranslatedText("ID_Configure", true);
        }

        /// <summary>
        /// Cleanup on hide goes entirely through SizerModuleHelper, since this module keeps no
        /// reference to the view model it returned.
        /// </summary>
        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            #region Resolve general types
            IProject project = Resolver.Resolve<IProject>();
            // The axis is looked up by the id of the device's group, and every branch below
            // decides and builds from this one axis.
            IAxis selectedAxis = project.GetAxis(device.GetGroup().Id);

            // These general services are shared by all three view model kinds.
            IChangeObserver viewModelUpdateTrigger = Resolver.Resolve<IChangeObserver>();
            ISizerNavigator sizerNavigator = Resolver.Resolve<ISizerNavigator>();
            ISizerDesktopGlobalization sizerDesktopGlobalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            IFeatureToggleState featureToggleService = Resolver.Resolve<IFeatureToggleState>();
            IDownloadableDatasheet downloadableDatasheetService = Resolver.Resolve<IDownloadableDatasheet>();

            #region Services
            // The get, change and start configuration services are passed to every view model
            // kind.
            var getConfigurationService = Resolver.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>();
            var changeConfigurationService = Resolver.Resolve<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>>();
            var startConfigurationService = Resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>();
            #endregion

            // Only the drive-system branch uses the braking resistor factory; the other factories
            // go to all three view models.
            var brakingResistorFactory = Resolver.Resolve<IDriveSystemBrakingResistorFactory>();
            var opDataAvailabilityCheckerFactory = Resolver.Resolve<IOpDataAvailabilityCheckerFactory>();
            var configHelpDataFactory = Resolver.Resolve<IConfigHelpDataFactory>();
            var configResultsProviderFactory = Resolver.Resolve<IConfigurationResultsProviderFactory>();
            var configInputBuilderFactory = Resolver.Resolve<IConfigInputBuilderFactory>();
            var loadDataProviderForRotaryMotorsFactory = Resolver.Resolve<ILoadDataProviderForRotaryMotorsFactory>();
            var mechanicalSystemDataFactory = Resolver.Resolve<IMechanicalSystemDataFactory>();
            var auxiliaryInterfacesFactory = Resolver.Resolve<IAuxiliaryInterfacesFactory>();
            #endregion
            // The ramp-up controller is created for the axis before the branch is chosen, so it is
            // built even when no view model results.
            IRampUpController rampUpController = Resolver.Resolve<IRampUpControllerFactory>().Create(selectedAxis);
            // If no logging service resolves, the null-conditional leaves the logger null, and it
            // is passed on as null.
            var logging = Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller");
            
            // It remains null when the axis matches no branch that constructs a view model.
            IViewModel viewModel = null;

            // The drive-system test runs first, so an axis that would pass both tests takes this
            // branch.
            if (selectedAxis.IsAxis4DriveSystem())
            {
                // Drive-system axes take drive-system details and drive-system default factors
                // instead of the motor-specific services used by the other branches.
                IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getDriveSystemDetailsService = Resolver.Resolve<IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>>();
                IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> getDefaultFactorsForSimpleSelectionService = Resolver.Resolve<IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>>();

                IRepairDriveSystemConfigControllerFactory repairControllerFactory = Resolver.Resolve<IRepairDriveSystemConfigControllerFactory>();

                // Besides the whole feature toggle service, its BearingLifetimeExpert value is
                // passed separately, and the repair controller is created for this axis at
                // construction.
                viewModel = new Desktop.Motor.UI.Frontend.DriveSystemViewModels.ConfigurationViewModel(selectedAxis, viewModelUpdateTrigger, sizerNavigator, SizerModule.DriveSystemConfigure,
                    PopupService, getConfigurationService, changeConfigurationService, startConfigurationService,
                    getDriveSystemDetailsService, getDefaultFactorsForSimpleSelectionService, brakingResistorFactory, opDataAvailabilityCheckerFactory,
                    configHelpDataFactory, configResultsProviderFactory, loadDataProviderForRotaryMotorsFactory, 
                    auxiliaryInterfacesFactory, mechanicalSystemDataFactory, (ISizerGlobalization) sizerDesktopGlobalization, featureToggleService.BearingLifetimeExpert, downloadableDatasheetService, rampUpController, featureToggleService, repairControllerFactory.Create(selectedAxis), configInputBuilderFactory, logging);
            }
            else if (selectedAxis.IsAxis4ElvIntegrated())
            {
                // The gearbox settings come from the axis's portfolio settings and choose between
                // the geared and the plain motor view model.
                var gearBox = selectedAxis.GetPortfolioSettings().GetGearBoxForPortfolio();

                if (gearBox.IsEnabled)
                {
                    // An enabled gearbox whose motor type is not a planetary direct gearbox motor
                    // builds no view model here, so null is returned for that case.
                    if (gearBox.MotorTypeIsPlanetaryDirectGearBoxMotor)
                    {
                        // The geared branch uses geared-motor details together with the developer
                        // details and the simple-selection default factors.
                        IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetailsService = Resolver.Resolve<IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>>();
                        IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService = Resolver.Resolve<IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>>();
                        IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelectionService = Resolver.Resolve<IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>>();

                        IRepairGearedMotorConfigControllerFactory repairControllerFactory = Resolver.Resolve<IRepairGearedMotorConfigControllerFactory>();

                        // The parameter order differs from the other view models, so arguments
                        // must be matched by position against this constructor.
                        viewModel = new Desktop.Motor.UI.Frontend.GearViewModels.ConfigurationViewModel(
                        PopupService, getConfigurationService, changeConfigurationService, startConfigurationService, getGearedMotorDetailsService, getDetails4DeveloperService, 
                        getDefaultFactorsForSimpleSelectionService, selectedAxis, 
                        viewModelUpdateTrigger, (ISizerGlobalization) sizerDesktopGlobalization, sizerNavigator, SizerModule.DriveSystemConfigure, opDataAvailabilityCheckerFactory, 
                        configHelpDataFactory, configResultsProviderFactory, loadDataProviderForRotaryMotorsFactory, mechanicalSystemDataFactory, 
                        rampUpController, featureToggleService, downloadableDatasheetService, repairControllerFactory.Create(selectedAxis), configInputBuilderFactory, logging, auxiliaryInterfacesFactory);
                    }
                }
                else
                {
                    // With the gearbox disabled, plain motor details replace geared-motor details,
                    // while the developer-details and default-factors services are the same as in
                    // the geared branch.
                    IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetailsService = Resolver.Resolve<IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult>>();
                    IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService = Resolver.Resolve<IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>>();
                    IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelectionService = Resolver.Resolve<IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>>();

                    IRepairNonGearedMotorConfigControllerFactory repairControllerFactory = Resolver.Resolve<IRepairNonGearedMotorConfigControllerFactory>();

                    // The non-geared motor's repair controller, handed to the plain motor view model.
                    IRepairConfigController controller = repairControllerFactory.Create(selectedAxis);

                    // This constructor takes the same arguments as the geared one in nearly the
                    // same order, but receives the non-geared repair controller created above.
                    viewModel = new Desktop.Motor.UI.Frontend.ViewModels.ConfigurationViewModel(
                        PopupService, getConfigurationService, changeConfigurationService, startConfigurationService, getMotorDetailsService, getDetails4DeveloperService, 
                        getDefaultFactorsForSimpleSelectionService, selectedAxis, viewModelUpdateTrigger, (ISizerGlobalization) sizerDesktopGlobalization, sizerNavigator, SizerModule.DriveSystemConfigure,
                        opDataAvailabilityCheckerFactory, configHelpDataFactory, configResultsProviderFactory, loadDataProviderForRotaryMotorsFactory, 
                        mechanicalSystemDataFactory, downloadableDatasheetService, rampUpController, featureToggleService, controller, configInputBuilderFactory, logging, auxiliaryInterfacesFactory);
                }
            }

            // Initialize runs only after construction; the null-conditional skips it when no
            // branch built a view model.
            viewModel?.Initialize();

            // The explicit cast throws InvalidCastException if the built view model does not
            // implement INotifyPropertyChanged; a null view model casts to null.
            return (INotifyPropertyChanged) viewModel;
        }
    }
}
