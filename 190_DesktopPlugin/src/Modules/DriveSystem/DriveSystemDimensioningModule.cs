/*
 * Builds the dimensioning screen for a device. It finds the axis the device belongs to, then picks
 * one of three dimensioning view models based on the kind of axis and its gearbox portfolio
 * settings. OnShowViewModel resolves every controller, factory and service from the Resolver,
 * passes them to the chosen view model's constructor and calls Initialize before handing the view
 * model to the host. OnHideViewModel passes the view model on to SizerModuleHelper.HandleOnHide.
 * The settable properties are read only when a view model is built, so they need to be assigned
 * before a device is shown; FeaturesService is dereferenced directly in the integrated-motor
 * branch. When no branch matches the axis, the host receives null.
 */
using System;
using System.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Frontend.DriveSystemViewModels;
using Desktop.Motor.UI.Frontend.GearViewModels;
using Desktop.Motor.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_FindGearedMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_FindMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Plugin;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems;
using System.ComponentModel;
using ISizerDesktopGlobalization = Desktop.Common.Infrastructure.Globalization.ISizerDesktopGlobalization;
using ISizerGlobalization = Shared.Common.Infrastructure.Globalization.ISizerGlobalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Load.Infrastructure;
using Desktop.Load.UI.Backend;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Desktop.Common.UI.Backend;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Desktop.Motor.UI.Backend.MigrateProducts;
using Features = Shared.Plugin.Features;

namespace Desktop.Plugin.Modules.DriveSystem
{
    /// <summary>
    /// Dimensioning module for drive-system devices. OnShowViewModel builds a new view model on
    /// every call, and the class keeps no reference to the view models it returns.
    /// </summary>
    internal class DriveSystemDimensioningModule : DeviceModuleBase
    {
        /// <summary>
        /// Module identifier passed to whichever view model is built, so all three constructors
        /// receive the same SizerModule.DriveSystemDimension value.
        /// </summary>
        private const SizerModule MODULE_TYPE = SizerModule.DriveSystemDimension;

        /// <summary>
        /// Passed to all three view model constructors. It is read at show time, so assigning it
        /// later affects only view models built after the assignment.
        /// </summary>
        public ISizerNavigationService NavigationService { get; set; }
        public ISizerGlobalization Globalization { get; set; }        
        /// <summary>
        /// Popup service handed to each dimensioning view model. The drive-system constructor takes
        /// it partway through its argument list, while the two motor constructors take it as their
        /// first argument.
        /// </summary>
        public ISizerPluginPopUpService PopupService { get; set; }

        /// <summary>
        /// Queried only in the integrated-motor branch, where its mode for EnableArticleTextLogging
        /// decides the logging flag. If it is null there, the show throws before any view model is
        /// built.
        /// </summary>
        public IFeatureService FeaturesService { get; set; }

        /// <summary>
        /// The culture argument is not consulted. The title comes only from the desktop
        /// globalization service resolved at call time, translated from the "ID_Dimension" key with
        /// the flag set to true.
        /// </summary>
        public override string GetTitle(CultureInfo culture)
        {
            var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            return globalization.GetTranslatedText("ID_Dimension", true);
        }

        public override string Category => DeviceModuleTypes.DimensioningType;

        /// <summary>
        /// Cleanup is left to SizerModuleHelper.HandleOnHide. This module holds no field referring
        /// to the shown view model, so there is nothing of its own to reset.
        /// </summary>
        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        /// <summary>
        /// Chooses the view model from the axis. Drive-system axes get the drive-system view model.
        /// Integrated ELV axes get the geared view model when the gearbox portfolio is enabled and
        /// the motor type is a planetary direct gearbox motor. They get the plain motor view model
        /// when the gearbox portfolio is disabled, and nothing when the portfolio is enabled with
        /// any other motor type. An axis of neither kind also yields null.
        /// </summary>
        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            // Looks up the axis that owns this device in the current project. The null check comes
            // only after the shared services below are resolved, so those resolutions still run
            // for a device that has no axis.
            IAxis axis = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>().GetAxisByDevice(device.Id);
            // The services resolved from here down to the null check are passed to each of the
            // three view model constructors, so they are resolved whichever branch is taken.
            // Controllers used by a single branch are resolved inside that branch.
            var productSeriesController = Resolver.Resolve<IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>>();
            var gearboxSeriesController = Resolver.Resolve<IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult>>();
            var navigator = Resolver.Resolve<ISizerNavigator>();
            var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            var statisticsService = Resolver.Resolve<IStatisticService>();
            var moduleNameResolver = Resolver.Resolve<ISizerModuleNameResolver>();
            var startConfigurationController = Resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>();
            var sS_UpdateArticles = Resolver.Resolve<ISS_UpdateArticles>();
            var configurator = Resolver.Resolve<IConfigurator>();
            var loadDataProviderFactory = Resolver.Resolve<ILoadDataProviderForRotaryMotorsFactory>();
            var configInputBuilderFactory = Resolver.Resolve<IConfigInputBuilderFactory>();
            var configurationFactory = Resolver.Resolve<IConfigurationResultsProviderFactory>();
            var mechanicalSystemDataFactory = Resolver.Resolve<IMechanicalSystemDataFactory>();
            var dimSpecDataProvider = Resolver.Resolve<IDimSpecDataProvider>();
            var featureToggle = Resolver.Resolve<IFeatureToggleState>();
            var auxiliaryInterfacesFactory = Resolver.Resolve<IAuxiliaryInterfacesFactory>();

            // These two are passed as the final two arguments of all three view model
            // constructors.
            var createLoadCycle4DimensioningController = Resolver.Resolve<IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult>>();
            var loadCycle4DimensioningControllerStrategyFactory = Resolver.Resolve<ICreateLoadCycle4DimensioningControllerStrategyFactory>();

            // This check must come before the ramp-up controller is created and before the axis
            // kind is tested, because both use the axis. A device without an axis stops the show
            // with InvalidOperationException instead of reaching any view model.
            if (axis == null)
            {
                throw new InvalidOperationException("Could not find axis in project");
            }
            // Created once per show for this axis and passed to whichever view model is built.
            var rampUpController = Resolver.Resolve<IRampUpControllerFactory>().Create(axis);
            // Stays null when no branch below assigns it, and that null is passed through to the
            // caller at the end of the method.
            IViewModel viewModel = null;

            // The drive-system test runs first. Because of the else-if, an axis that would also
            // pass the integrated ELV test still takes this branch.
            if (axis.IsAxis4DriveSystem())
            {
                // This branch resolves the drive-system variants of the search, default-factor,
                // torque-factor and details services, in place of the single-motor and
                // geared-motor variants used in the integrated branch.
                var findSuitableDriveSystemsController = Resolver.Resolve<IServiceBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>>();
                var getDriveSystemFactorsController = Resolver.Resolve<IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>>();
                var getDriveSystemTorqueFactorController = Resolver.Resolve<IServiceBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult>>();
                var getDriveSystemDetailsController = Resolver.Resolve<IServiceBase<Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails.GetDriveSystemDetailsInput, Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails.GetDriveSystemDetailsResult>>();
                // Built from the axis here and again in the integrated branch, so each view model
                // gets its own requirements controller for this axis.
                var requirementsForMotorController = Resolver.Resolve<IRequirementsControllerFactory>().Create(axis);
                // Unlike the two motor view models, this one receives a named logger from
                // GetLogger("Controller"). The ?. means a missing logging service gives a null
                // logger argument rather than an exception. It also receives the
                // BearingLifetimeExpert value as read from a freshly resolved feature toggle state
                // at this point, alongside the featureToggle instance itself.
                viewModel = new Desktop.Motor.UI.Frontend.DriveSystemViewModels.DimensioningViewModel(axis,
                    Resolver.Resolve<IChangeObserver>(),
                    findSuitableDriveSystemsController,
                    productSeriesController,
                    gearboxSeriesController,
                    getDriveSystemFactorsController,
                    getDriveSystemTorqueFactorController,
                    getDriveSystemDetailsController,
                    startConfigurationController,
                    navigator,
                    MODULE_TYPE,
                    globalization,
                    PopupService,
                    statisticsService,
                    NavigationService,
                    moduleNameResolver,
                    sS_UpdateArticles,
                    configurator,
                    loadDataProviderFactory,
                    configInputBuilderFactory,
                    configurationFactory,
                    Resolver.Resolve<IFeatureToggleState>().BearingLifetimeExpert,
                    mechanicalSystemDataFactory,
                    Resolver.Resolve<ICuNewUpdateArticleControllerFactory>(),
                    dimSpecDataProvider,
                    requirementsForMotorController,
                    Resolver.Resolve<Desktop.Common.Infrastructure.Commons.DownloadableDatasheet.IDownloadableDatasheet>(),
                    rampUpController,
                    featureToggle,
                    Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"),
                    auxiliaryInterfacesFactory,
                    createLoadCycle4DimensioningController,
                    loadCycle4DimensioningControllerStrategyFactory);
            }
            else if (axis.IsAxis4ElvIntegrated())
            {
                // The axis's gearbox portfolio settings decide below whether the geared or the
                // non-geared motor view model is used.
                var gbPortfolio = axis.GetPortfolioSettings().GetGearBoxForPortfolio();
                // True only when the feature mode equals EnabledMode; any other mode leaves
                // article text logging off. Only the non-geared view model receives this flag.
                bool enableArticleTextLogging = FeaturesService.GetMode(Features.EnableArticleTextLogging.Instance) == Features.EnableArticleTextLogging.EnabledMode;
                // A geared product migrator is created for the axis in both integrated
                // sub-branches, and it is passed to the non-geared view model as well.
                IProductMigrator productMigrator = Resolver.Resolve<IProductMigratorFactory>().CreateGearedProductMigrator(axis);
                var requirementsForMotorController = Resolver.Resolve<IRequirementsControllerFactory>().Create(axis);
                // These default-factor and torque-factor controllers are the single-motor
                // variants, and both integrated view models receive them.
                var getMotorFactorsController = Resolver.Resolve<IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>>();
                var getMotorTorqueFactorController = Resolver.Resolve<IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult>>();
                var getUpdatedSelectedMotorBaseTypeController = Resolver.Resolve<IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult>>();
                var ss_GetImageId = Resolver.Resolve<ISS_GetImageId>();
                // When the gearbox portfolio is enabled, the geared controllers are resolved
                // before the motor type is checked. They are therefore resolved even when no view
                // model ends up being built.
                if (gbPortfolio.IsEnabled)
                {
                    var findSuitableGearedMotorsController = Resolver.Resolve<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>>();
                    var getGearedMotorDetailsController = Resolver.Resolve<IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>>();
                    var findGearedMotorByOrderNumberController = Resolver.Resolve<IServiceBase<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult>>();
                    var getAvailableGearedMotorController = Resolver.Resolve<IServiceBase<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult>>();
                    // Only planetary direct gearbox motors get a view model. Any other motor type
                    // with the gearbox portfolio enabled leaves viewModel null, and the method
                    // returns null for that device.
                    if (gbPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotor)
                    {
                        // Geared view model. It receives the ISizerLogging service itself rather
                        // than a named logger, plus the geared info extractor for
                        // GearedMotorOrDriveSystemData. It takes the load data provider factory,
                        // configuration results factory and config input builder factory in that
                        // order.
                        viewModel = new Desktop.Motor.UI.Frontend.GearViewModels.DimensioningViewModel(PopupService,
                                                                                                        findSuitableGearedMotorsController,
                                                                                                        getGearedMotorDetailsController,
                                                                                                        productSeriesController,
                                                                                                        gearboxSeriesController,
                                                                                                        Resolver.Resolve<IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>>(),
                                                                                                        getAvailableGearedMotorController,
                                                                                                        getMotorFactorsController,
                                                                                                        getMotorTorqueFactorController,
                                                                                                        axis,
                                                                                                        Resolver.Resolve<IChangeObserver>(),
                                                                                                        globalization,
                                                                                                        statisticsService,
                                                                                                        NavigationService,
                                                                                                        moduleNameResolver,
                                                                                                        startConfigurationController,
                                                                                                        findGearedMotorByOrderNumberController,
                                                                                                        ss_GetImageId,
                                                                                                        navigator,
                                                                                                        MODULE_TYPE,
                                                                                                        getUpdatedSelectedMotorBaseTypeController,
                                                                                                        loadDataProviderFactory,
                                                                                                        configurationFactory,
                                                                                                        configInputBuilderFactory,
                                                                                                        featureToggle,
                                                                                                        Resolver.Resolve<ISizerLogging>(),
                                                                                                        sS_UpdateArticles,
                                                                                                        configurator,
                                                                                                        Resolver.Resolve<IGearedInfoExtractor<GearedMotorOrDriveSystemData>>(),
                                                                                                        mechanicalSystemDataFactory,
                                                                                                        Resolver.Resolve<ICuNewUpdateArticleControllerFactory>(),
                                                                                                        dimSpecDataProvider,
                                                                                                        requirementsForMotorController,
                                                                                                        Resolver.Resolve<Desktop.Common.Infrastructure.Commons.DownloadableDatasheet.IDownloadableDatasheet>(),
                                                                                                        rampUpController,
                                                                                                        productMigrator,
                                                                                                        auxiliaryInterfacesFactory,
                                                                                                        createLoadCycle4DimensioningController,
                                                                                                        loadCycle4DimensioningControllerStrategyFactory);
                    }
                }
                else
                {
                    // With the gearbox portfolio disabled, the single-motor search, details and
                    // order-number controllers take the place of the geared ones, and no
                    // available-geared-motor controller is resolved.
                    var findSuitableMotorsController = Resolver.Resolve<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>>();
                    var getMotorDetailsController = Resolver.Resolve<IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult>>();
                    var findMotorByOrderNumberController = Resolver.Resolve<IServiceBase<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult>>();
                    // Non-geared view model. It receives the article text logging flag computed
                    // above and the non-geared info extractor for MotorBaseTypeData. Its factory
                    // arguments come in a different order from the geared constructor:
                    // configInputBuilderFactory comes before configurationFactory.
                    viewModel = new Desktop.Motor.UI.Frontend.ViewModels.DimensioningViewModel(PopupService,
                                                                                                findSuitableMotorsController,
                                                                                                getMotorDetailsController,
                                                                                                productSeriesController,
                                                                                                gearboxSeriesController,
                                                                                                Resolver.Resolve<IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>>(),
                                                                                                getMotorFactorsController,
                                                                                                getMotorTorqueFactorController,
                                                                                                axis,
                                                                                                Resolver.Resolve<IChangeObserver>(),
                                                                                                globalization,
                                                                                                statisticsService,
                                                                                                NavigationService,
                                                                                                moduleNameResolver,
                                                                                                startConfigurationController,
                                                                                                findMotorByOrderNumberController,
                                                                                                ss_GetImageId,
                                                                                                navigator,
                                                                                                MODULE_TYPE,
                                                                                                getUpdatedSelectedMotorBaseTypeController,
                                                                                                loadDataProviderFactory,
                                                                                                configInputBuilderFactory,
                                                                                                configurationFactory,
                                                                                                mechanicalSystemDataFactory,
                                                                                                Resolver.Resolve<ICuNewUpdateArticleControllerFactory>(),
                                                                                                enableArticleTextLogging,
                                                                                                Resolver.Resolve<ISizerLogging>(),
                                                                                                sS_UpdateArticles,
                                                                                                configurator,
                                                                                                Resolver.Resolve<INonGearedInfoExtractor<MotorBaseTypeData>>(),
                                                                                                dimSpecDataProvider,
                                                                                                requirementsForMotorController,
                                                                                                Resolver.Resolve<Desktop.Common.Infrastructure.Commons.DownloadableDatasheet.IDownloadableDatasheet>(),
                                                                                                rampUpController,
                                                                                                productMigrator,
                                                                                                featureToggle,
                                                                                                auxiliaryInterfacesFactory,
                                                                                                createLoadCycle4DimensioningController,
                                                                                                loadCycle4DimensioningControllerStrategyFactory);
                }
            }
            // Initialize runs only when a view model was built; the ?. lets the unmatched cases
            // fall through to return null without calling it.
            viewModel?.Initialize();
            // The cast requires each constructed view model to implement INotifyPropertyChanged,
            // otherwise it throws InvalidCastException here. A null reference simply casts to
            // null.
            return (INotifyPropertyChanged)viewModel;
        }
    }
}
