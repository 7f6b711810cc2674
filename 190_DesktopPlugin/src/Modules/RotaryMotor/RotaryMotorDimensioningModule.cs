/*
 * Builds the dimensioning page for a device's axis by choosing one of four view models from the
 * axis's portfolio settings. OnShowViewModel finds the axis through the project and picks the
 * direct-geared, adapter-geared, linear or non-geared rotary view model. It wires the chosen view
 * model with services and controllers fetched from the Resolver, then initializes it.
 * OnHideViewModel passes the view model to the shared hide helper and drops the axis, so _axis is
 * the state the two calls share: set on show, cleared on hide. FeaturesService is used without a
 * null check, so it must be assigned before a show; NavigationService and PopupService are passed
 * on as they stand.
 */
namespace Desktop.Plugin.Modules.RotaryMotor
{
    using System.ComponentModel;
    using System.Globalization;
    using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
    using Desktop.Common.Infrastructure.Commons.Observer;
    using Desktop.Common.Infrastructure.Globalization;
    using Desktop.Common.Infrastructure.Statistics;
    using Desktop.Common.PlugIn.Types;
    using Desktop.Common.UI.Backend;
    using Desktop.Common.UI.Backend.Controller.MigrateProducts;
    using Desktop.Common.UI.Backend.Controller.RampUp;
    using Desktop.Common.UI.Backend.Interfaces;
    using Desktop.Common.UI.Controls.SizerPluginPopUpService;
    using Desktop.Common.UI.Frontend;
    using Desktop.Load.Infrastructure.Factories.Interfaces;
    using Desktop.Load.UI.Backend.Controller;
    using Desktop.Motor.Infrastructure.Adapter.Interfaces;
    using Desktop.Motor.UI.Backend.Helpers.interfaces;
    using Desktop.Motor.UI.Backend.Interfaces.Common;
    using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
    using Cyravex.Plugin;
    using Cyravex.Shared.FeatureFlag;
    using Plugin;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.ApplicationServices.Commons;
    using Shared.Common.ApplicationServices.General;
    using Shared.Common.ApplicationServices.General.SS_GetImageId;
    using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Common.Infrastructure.Globalization;
    using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
    using Shared.Motor.ApplicationServices;
    using Shared.Motor.Infrastructure.Interfaces.Factories;
    using Shared.Plugin;
    using Shared.Project.Infrastructure.Adapter.Interfaces;
    using Siemens.Sizer.ConfigurationEngineInterface;
    using Siemens.Sizer.Logging.Interfaces;
    using Desktop.Motor.UI.Backend.MigrateProducts;
    using Features = Shared.Plugin.Features;
    using SS_DEV_GetDetails4Developer = Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
    using SS_FindAdapterGearedMotorByOrderNumber = Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;
    using SS_FindGearedMotorByOrderNumber = Shared.Motor.ApplicationServices.SS_FindGearedMotorByOrderNumber;
    using SS_FindMotorByOrderNumber = Shared.Motor.ApplicationServices.SS_FindMotorByOrderNumber;
    using SS_FindSuitableAdapterGearedMotors = Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors;
    using SS_FindSuitableGearedMotors = Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
    using SS_FindSuitableMotors = Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
    using SS_GetAdapterGearedMotorDetails = Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
    using SS_GetAvailableAdapterGearedMotor = Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor;
    using SS_GetAvailableGearedMotor = Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor;
    using SS_GetDefaultFactorsForSimpleSelection = Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
    using SS_GetGearboxSeriesFilter = Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
    using SS_GetGearedMotorDetails = Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
    using SS_GetMotorDetails = Shared.Motor.ApplicationServices.SS_GetMotorDetails;
    using SS_GetProductSeriesFilter = Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
    using SS_GetTorqueFactorForSimpleSelection = Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
    using SS_GetUpdatedSelectedMotorBaseType = Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
    using SS_StartConfiguration = Shared.Common.ApplicationServices.General.SS_StartConfiguration;

    /// <summary>The rotary motor dimensioning module.</summary>
    /// <seealso cref="DeviceModuleBase"/>
    internal class RotaryMotorDimensioningModule : DeviceModuleBase
    {
        /// <summary>The axis.</summary>
        private IAxis _axis;

        /// <summary>The change observer.</summary>
        private IChangeObserver _changeObserver;

        /// <summary>Gets or sets the navigation service.</summary>
        /// <value>The navigation service.</value>
        public ISizerNavigationService NavigationService { get; set; }

        /// <summary>Gets or sets the popup service.</summary>
        /// <value>The popup service.</value>
        public ISizerPluginPopUpService PopupService { get; set; }

        /// <summary>Gets or sets the features service.</summary>
        /// <value>The features service.</value>
        public IFeatureService FeaturesService { get; set; }

        /// <summary>Gets or sets the globalization.</summary>
        /// <value>The globalization.</value>
        public ISizerGlobalization Globalization { get; set; }

        /// <summary>Gets the title.</summary>
        /// <param name="culture">The culture.</param>
        /// <returns>The <see cref="string" />.</returns>
        public override string GetTitle(CultureInfo culture)
        {
            // The title is looked up afresh on each call. The desktop globalization service is
            // resolved, cast to ISizerGlobalization and asked for the text of the "ID_Dimension"
            // key. The cast throws InvalidCastException if the resolved object does not implement
            // that interface. The culture argument takes no part in the lookup.
            return ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>()).GetTranslatedText("ID_Dimension", true);
        }

        /// <summary>Gets the category.</summary>
        /// <value>The category.</value>
        public override string Category => DeviceModuleTypes.DimensioningType;

        /// <summary>Called when [hide view model].</summary>
        /// <param name="viewModel">The view model.</param>
        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            // The helper gets the view model while _axis still refers to the axis, and the field
            // is cleared only afterwards. This module then keeps no axis reference between a hide
            // and the next show. _changeObserver is left as it is; the next show resolves it
            // again.
            SizerModuleHelper.HandleOnHide(viewModel);
            // OnShowViewModel always sets this field again from the device id, so clearing it here
            // loses nothing that a later show needs.
            _axis = null;
        }

        /// <summary>Called when [show view model].</summary>
        /// <param name="device">The device.</param>
        /// <returns>The <see cref="INotifyPropertyChanged" /> module.</returns>
        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            // Both feature modes are read before branching, although each branch uses at most one
            // of them. BearingLifetimeExpert goes only to the adapter-geared view model, and
            // EnableArticleTextLogging only to the non-geared rotary one; the direct-geared and
            // linear view models get neither. A flag is true only when the mode equals its
            // EnabledMode; every other mode gives false.
            var isBearingLifetimeExpertEnabled = FeaturesService.GetMode(Features.BearingLifetimeExpert.Instance) == Features.BearingLifetimeExpert.EnabledMode;
            var isEnableArticleTextLoggingEnabled = FeaturesService.GetMode(Features.EnableArticleTextLogging.Instance) == Features.EnableArticleTextLogging.EnabledMode;
            var project = Resolver.Resolve<IProject>();
            // The axis is matched to the device by id and stored in the field before the null
            // check. A failed lookup therefore leaves _axis null when the exception below is
            // thrown.
            _axis = project.GetAxisByDevice(device.Id);
            // The change observer is resolved before the axis check and is handed to whichever
            // view model gets built.
            _changeObserver = Resolver.Resolve<IChangeObserver>();

            // Every branch reads the portfolio settings of the axis and passes _axis to factories
            // and constructors. Stopping here on a missing axis means no controller or view model
            // is created for a device without an axis.
            if (_axis == null)
            {
                throw new InvalidOperationException("Could not find axis in project");
            }

            // The portfolio settings are fetched once for each value. The motor solution only
            // matters when the gearbox option is off, because the gearbox check below is made
            // first.
            var motorSolution = _axis.GetPortfolioSettings().GetMotorSolution();
            var gearBoxForPortfolio = _axis.GetPortfolioSettings().GetGearBoxForPortfolio();

            // Typed as IViewModel so that each branch can assign a different concrete view model,
            // while Initialize and the final cast after the branches work through this one
            // variable.
            IViewModel viewModel;
            // Worked cases: gearbox enabled with a planetary direct type gives the direct-geared
            // view model, even when the motor solution is Linear. Gearbox enabled with neither
            // direct type gives the adapter-geared view model. Gearbox disabled with Linear gives
            // the linear view model. Gearbox disabled with any other solution gives the non-geared
            // rotary view model.
            if (gearBoxForPortfolio.IsEnabled)
            {
                // One ramp-up controller, created from the axis before the motor-type check,
                // serves both gearbox branches. The non-geared branch creates its own, and the
                // linear branch creates none.
                var rampUpController = Resolver.Resolve<IRampUpControllerFactory>().Create(_axis);

                // Standard direct and planetary direct gearbox motors share one view model. Any
                // other case falls to the adapter-geared branch, including the case where both
                // properties are false.
                if (gearBoxForPortfolio.MotorTypeIsStandardDirectGearBoxMotor || gearBoxForPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotor)
                {
                    // The requirements controller comes from the same factory here, in the
                    // adapter-geared branch and in the non-geared branch. What differs between
                    // them is the product migrator, and here it is the geared variant.
                    var requirementsController = Resolver.Resolve<IRequirementsControllerFactory>().Create(_axis);
                    var productMigrator = Resolver.Resolve<IProductMigratorFactory>().CreateGearedProductMigrator(_axis);
                    // Arguments are positional, and their order differs between the three rotary
                    // view models; IFeatureToggleState, for example, sits in a different slot in
                    // each. A change to a constructor signature therefore needs this list checked
                    // argument by argument. This view model gets the whole ISizerLogging service
                    // and SizerModule.MotorDimension, and no feature-flag booleans.
                    viewModel = new Motor.UI.Frontend.GearViewModels.DimensioningViewModel(
                        PopupService,
                        Resolver.Resolve<IServiceBase<SS_FindSuitableGearedMotors.FindSuitableGearedMotorsInput, SS_FindSuitableGearedMotors.FindSuitableGearedMotorsResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetGearedMotorDetails.GetGearedMotorDetailsInput, SS_GetGearedMotorDetails.GetGearedMotorDetailsResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetProductSeriesFilter.GetProductSeriesFilterInput, SS_GetProductSeriesFilter.GetProductSeriesFilterResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetGearboxSeriesFilter.GetGearboxSeriesFilterInput, SS_GetGearboxSeriesFilter.GetGearboxSeriesFilterResult>>(),
                        Resolver.Resolve<IServiceBase<SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperInput, SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetAvailableGearedMotor.GetAvailableGearedMotorInput, SS_GetAvailableGearedMotor.GetAvailableGearedMotorResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetDefaultFactorsForSimpleSelection.GetDefaultFactorsForSimpleSelectionInput, SS_GetDefaultFactorsForSimpleSelection.GetDefaultFactorsForSimpleSelectionResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetTorqueFactorForSimpleSelection.GetTorqueFactorForSimpleSelectionInput, SS_GetTorqueFactorForSimpleSelection.GetTorqueFactorForSimpleSelectionResult>>(),
                        _axis,
                        _changeObserver,
                        Resolver.Resolve<ISizerDesktopGlobalization>(),
                        Resolver.Resolve<IStatisticService>(),
                        NavigationService,
                        Resolver.Resolve<ISizerModuleNameResolver>(),
                        Resolver.Resolve<IServiceBase<SS_StartConfiguration.StartConfigurationInput, SS_StartConfiguration.StartConfigurationResult>>(),
                        Resolver.Resolve<IServiceBase<SS_FindGearedMotorByOrderNumber.FindGearedMotorByOrderNumberInput, SS_FindGearedMotorByOrderNumber.FindGearedMotorByOrderNumberResult>>(),
                        Resolver.Resolve<ISS_GetImageId>(),
                        Resolver.Resolve<ISizerNavigator>(),
                        SizerModule.MotorDimension,
                        Resolver.Resolve<IServiceBase<SS_GetUpdatedSelectedMotorBaseType.GetUpdatedSelectedMotorBaseTypeInput, SS_GetUpdatedSelectedMotorBaseType.GetUpdatedSelectedMotorBaseTypeResult>>(),
                        Resolver.Resolve<ILoadDataProviderForRotaryMotorsFactory>(),
                        Resolver.Resolve<IConfigurationResultsProviderFactory>(),
                        Resolver.Resolve<IConfigInputBuilderFactory>(),
                        Resolver.Resolve<IFeatureToggleState>(),
                        Resolver.Resolve<ISizerLogging>(),
                        Resolver.Resolve<ISS_UpdateArticles>(),
                        Resolver.Resolve<IConfigurator>(),
                        Resolver.Resolve<IGearedInfoExtractor<Shared.Motor.DomainModel.GearedMotor.GearedMotorOrDriveSystemData>>(),
                        Resolver.Resolve<IMechanicalSystemDataFactory>(),
                        Resolver.Resolve<ICuNewUpdateArticleControllerFactory>(),
                        Resolver.Resolve<Shared.Motor.Infrastructure.Interfaces.IDimSpecDataProvider>(),
                        requirementsController,
                        Resolver.Resolve<IDownloadableDatasheet>(),
                        rampUpController,
                        productMigrator,
                        Resolver.Resolve<IAuxiliaryInterfacesFactory>(),
                        Resolver.Resolve<IServiceBase<Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning.CreateLoadCycle4DimensioningInput, Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning.CreateLoadCycle4DimensioningResult>>(),
                        Resolver.Resolve<ICreateLoadCycle4DimensioningControllerStrategyFactory>());
                }
                else
                {
                    var requirementsControllerAdapter = Resolver.Resolve<IRequirementsControllerFactory>().Create(_axis);
                    // Same requirements factory as the direct-geared branch, but the product
                    // migrator is the adapter-geared variant, made for the same axis.
                    var productMigratorAdapter = Resolver.Resolve<IProductMigratorFactory>().CreateAdapterGearedProductMigrator(_axis);
                    // Unlike the direct-geared constructor, this one takes no SizerModule value.
                    // It takes the BearingLifetimeExpert flag and two info extractors, one for
                    // motor info and one for gearbox and adapter info. Instead of the logging
                    // service it gets a logger named "Controller"; the null-conditional call
                    // passes null if the resolved logging service is null.
                    viewModel = new Motor.UI.Frontend.AdapterGearedViewModels.DimensioningViewModel(
                        PopupService,
                        Resolver.Resolve<IServiceBase<SS_FindSuitableAdapterGearedMotors.FindSuitableAdapterGearedMotorsInput, SS_FindSuitableAdapterGearedMotors.FindSuitableAdapterGearedMotorsResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetAdapterGearedMotorDetails.GetAdapterGearedMotorDetailsInput, SS_GetAdapterGearedMotorDetails.GetAdapterGearedMotorDetailsResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetProductSeriesFilter.GetProductSeriesFilterInput, SS_GetProductSeriesFilter.GetProductSeriesFilterResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetGearboxSeriesFilter.GetGearboxSeriesFilterInput, SS_GetGearboxSeriesFilter.GetGearboxSeriesFilterResult>>(),
                        Resolver.Resolve<IServiceBase<SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperInput, SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetAvailableAdapterGearedMotor.GetAvailableAdapterGearedMotorInput, SS_GetAvailableAdapterGearedMotor.GetAvailableAdapterGearedMotorResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetDefaultFactorsForSimpleSelection.GetDefaultFactorsForSimpleSelectionInput, SS_GetDefaultFactorsForSimpleSelection.GetDefaultFactorsForSimpleSelectionResult>>(),
                        Resolver.Resolve<IServiceBase<SS_GetTorqueFactorForSimpleSelection.GetTorqueFactorForSimpleSelectionInput, SS_GetTorqueFactorForSimpleSelection.GetTorqueFactorForSimpleSelectionResult>>(),
                        _axis,
                        _changeObserver,
                        Resolver.Resolve<ISizerDesktopGlobalization>(),
                        Resolver.Resolve<IStatisticService>(),
                        Resolver.Resolve<IFeatureToggleState>(),
                        NavigationService,
                        Resolver.Resolve<ISizerModuleNameResolver>(),
                        Resolver.Resolve<IServiceBase<SS_StartConfiguration.StartConfigurationInput, SS_StartConfiguration.StartConfigurationResult>>(),
                        Resolver.Resolve<IServiceBase<SS_FindAdapterGearedMotorByOrderNumber.FindAdapterGearedMotorByOrderNumberInput, SS_FindAdapterGearedMotorByOrderNumber.FindAdapterGearedMotorByOrderNumberResult>>(),
                        Resolver.Resolve<ISS_GetImageId>(),
                        Resolver.Resolve<ISizerNavigator>(),
                        Resolver.Resolve<IServiceBase<SS_GetUpdatedSelectedMotorBaseType.GetUpdatedSelectedMotorBaseTypeInput, SS_GetUpdatedSelectedMotorBaseType.GetUpdatedSelectedMotorBaseTypeResult>>(),
                        Resolver.Resolve<ISS_UpdateArticles>(),
                        Resolver.Resolve<IConfigurator>(),
                        Resolver.Resolve<ILoadDataProviderForRotaryMotorsFactory>(),
                        Resolver.Resolve<IConfigInputBuilderFactory>(),
                        Resolver.Resolve<IConfigurationResultsProviderFactory>(),
                        isBearingLifetimeExpertEnabled,
                        Resolver.Resolve<IMechanicalSystemDataFactory>(),
                        Resolver.Resolve<ICuNewUpdateArticleControllerFactory>(),
                        Resolver.Resolve<Shared.Motor.Infrastructure.Interfaces.IDimSpecDataProvider>(),
                        Resolver.Resolve<INonGearedInfoExtractor<SS_FindAdapterGearedMotorByOrderNumber.MotorInfo>>(),
                        Resolver.Resolve<IAdapterGearedInfoExtractor<SS_FindAdapterGearedMotorByOrderNumber.GearboxAndAdapterInfo>>(),
                        requirementsControllerAdapter,
                        Resolver.Resolve<IDownloadableDatasheet>(),
                        rampUpController,
                        productMigratorAdapter,
                        Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"),
                        Resolver.Resolve<IAuxiliaryInterfacesFactory>(),
                        Resolver.Resolve<IServiceBase<Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning.CreateLoadCycle4DimensioningInput, Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning.CreateLoadCycle4DimensioningResult>>(),
                        Resolver.Resolve<ICreateLoadCycle4DimensioningControllerStrategyFactory>());
                }
            }
            else if (motorSolution == MotorSolution.Linear)
            {
                // The linear branch creates its controllers up front from separate factories, each
                // bound to the axis. No ramp-up controller or product migrator is made for it.
                var performanceController = Resolver.Resolve<ILinearMotorDimSpecsControllerFactory>().Create(_axis);
                var selectedBaseTypeController = Resolver.Resolve<ILinearMotorSelectedBaseTypeControllerFactory>().Create(_axis);
                var baseTypeListController = Resolver.Resolve<ILinearMotorBaseTypeListControllerFactory>().Create(_axis);
                var detailsController = Resolver.Resolve<ILinearMotorDetailsControllerFactory>().Create(_axis, false, false);
                var orderNumberController = Resolver.Resolve<ISearchLinearMotorOrderNumberDialogControllerFactory>().Create(_axis);
                // The linear requirements controller is created inline as the first argument. The
                // navigation service is resolved from the Resolver rather than taken from the
                // NavigationService property the other branches use, so a value assigned to that
                // property does not reach this view model. PopupService and the "Controller"
                // logger go near the end of the list.
                viewModel = new Motor.UI.Frontend.LinearMotor.ViewModels.LinearMotorDimensioningViewModel(
                    Resolver.Resolve<ILinearRequirementsControllerFactory>().Create(_axis),
                    performanceController,
                    selectedBaseTypeController,
                    baseTypeListController,
                    detailsController,
                    orderNumberController,
                    _axis,
                    _changeObserver,
                    Resolver.Resolve<IServiceBase<SS_GetProductSeriesFilter.GetProductSeriesFilterInput, SS_GetProductSeriesFilter.GetProductSeriesFilterResult>>(),
                    Resolver.Resolve<IServiceBase<SS_StartConfiguration.StartConfigurationInput, SS_StartConfiguration.StartConfigurationResult>>(),
                    Resolver.Resolve<IServiceBase<SS_GetUpdatedSelectedMotorBaseType.GetUpdatedSelectedMotorBaseTypeInput, SS_GetUpdatedSelectedMotorBaseType.GetUpdatedSelectedMotorBaseTypeResult>>(),
                    Resolver.Resolve<IAuxiliaryInterfacesFactory>(),
                    Resolver.Resolve<IStatisticService>(),
                    Resolver.Resolve<ISizerNavigationService>(),
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    Resolver.Resolve<ISizerNavigator>(),
                    Resolver.Resolve<ILinearMotorInfoExtractor>(),
                    Resolver.Resolve<ISizerDesktopGlobalization>(),
                    Resolver.Resolve<IFeatureToggleState>(),
                    PopupService,
                    Resolver.Resolve<IDownloadableDatasheet>(),
                    Resolver.Resolve<IConfigInputBuilderFactory>(),
                    Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"));
            }
            else
            {
                // The non-geared branch creates its own requirements controller, ramp-up
                // controller and migrator, each from the axis. The migrator is the non-geared
                // variant.
                var requirementsControllerNonGeared = Resolver.Resolve<IRequirementsControllerFactory>().Create(_axis);
                var rampUpControllerNonGeared = Resolver.Resolve<IRampUpControllerFactory>().Create(_axis);
                var productMigratorNonGeared = Resolver.Resolve<IProductMigratorFactory>().CreateNonGearedProductMigrator(_axis);
                // This constructor gets the article-text-logging flag, an info extractor over
                // MotorBaseTypeData, SizerModule.MotorDimension and the whole ISizerLogging
                // service. Its IFeatureToggleState argument sits near the end of the list, a
                // different slot from the other two rotary view models.
                viewModel = new Motor.UI.Frontend.ViewModels.DimensioningViewModel(
                    PopupService,
                    Resolver.Resolve<IServiceBase<SS_FindSuitableMotors.FindSuitableMotorsInput, SS_FindSuitableMotors.FindSuitableMotorsResult>>(),
                    Resolver.Resolve<IServiceBase<SS_GetMotorDetails.GetMotorDetailsInput, SS_GetMotorDetails.GetMotorDetailsResult>>(),
                    Resolver.Resolve<IServiceBase<SS_GetProductSeriesFilter.GetProductSeriesFilterInput, SS_GetProductSeriesFilter.GetProductSeriesFilterResult>>(),
                    Resolver.Resolve<IServiceBase<SS_GetGearboxSeriesFilter.GetGearboxSeriesFilterInput, SS_GetGearboxSeriesFilter.GetGearboxSeriesFilterResult>>(),
                    Resolver.Resolve<IServiceBase<SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperInput, SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperResult>>(),
                    Resolver.Resolve<IServiceBase<SS_GetDefaultFactorsForSimpleSelection.GetDefaultFactorsForSimpleSelectionInput, SS_GetDefaultFactorsForSimpleSelection.GetDefaultFactorsForSimpleSelectionResult>>(),
                    Resolver.Resolve<IServiceBase<SS_GetTorqueFactorForSimpleSelection.GetTorqueFactorForSimpleSelectionInput, SS_GetTorqueFactorForSimpleSelection.GetTorqueFactorForSimpleSelectionResult>>(),
                    _axis,
                    _changeObserver,
                    Resolver.Resolve<ISizerDesktopGlobalization>(),
                    Resolver.Resolve<IStatisticService>(),
                    NavigationService,
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    Resolver.Resolve<IServiceBase<SS_StartConfiguration.StartConfigurationInput, SS_StartConfiguration.StartConfigurationResult>>(),
                    Resolver.Resolve<IServiceBase<SS_FindMotorByOrderNumber.FindMotorByOrderNumberInput, SS_FindMotorByOrderNumber.FindMotorByOrderNumberResult>>(),
                    Resolver.Resolve<ISS_GetImageId>(),
                    Resolver.Resolve<ISizerNavigator>(),
                    SizerModule.MotorDimension,
                    Resolver.Resolve<IServiceBase<SS_GetUpdatedSelectedMotorBaseType.GetUpdatedSelectedMotorBaseTypeInput, SS_GetUpdatedSelectedMotorBaseType.GetUpdatedSelectedMotorBaseTypeResult>>(),
                    Resolver.Resolve<ILoadDataProviderForRotaryMotorsFactory>(),
                    Resolver.Resolve<IConfigInputBuilderFactory>(),
                    Resolver.Resolve<IConfigurationResultsProviderFactory>(),
                    Resolver.Resolve<IMechanicalSystemDataFactory>(),
                    Resolver.Resolve<ICuNewUpdateArticleControllerFactory>(),
                    isEnableArticleTextLoggingEnabled,
                    Resolver.Resolve<ISizerLogging>(),
                    Resolver.Resolve<ISS_UpdateArticles>(),
                    Resolver.Resolve<IConfigurator>(),
                    Resolver.Resolve<INonGearedInfoExtractor<Shared.Motor.DomainModel.MotorBaseTypeData>>(),
                    Resolver.Resolve<Shared.Motor.Infrastructure.Interfaces.IDimSpecDataProvider>(),
                    requirementsControllerNonGeared,
                    Resolver.Resolve<IDownloadableDatasheet>(),
                    rampUpControllerNonGeared,
                    productMigratorNonGeared,
                    Resolver.Resolve<IFeatureToggleState>(),
                    Resolver.Resolve<IAuxiliaryInterfacesFactory>(),
                    Resolver.Resolve<IServiceBase<Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning.CreateLoadCycle4DimensioningInput, Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning.CreateLoadCycle4DimensioningResult>>(),
                    Resolver.Resolve<ICreateLoadCycle4DimensioningControllerStrategyFactory>());
            }

            // Initialize runs only after the constructor has received every dependency, and before
            // the view model is returned, so the caller gets a view model that is already set up.
            // An exception thrown here leaves the show with _axis already set.
            viewModel.Initialize();
            // The cast is checked at run time. A view model type that does not implement
            // INotifyPropertyChanged would throw InvalidCastException here, after Initialize has
            // already run.
            return (INotifyPropertyChanged)viewModel;
        }
    }
}
