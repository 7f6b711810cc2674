/*
 * Builds and wires the dimensioning page for one axis. The constructor only stores the injected
 * services, factories and flags. Initialize then creates seven child view models from them,
 * subscribes to the motor-selection events of the drive-system list and of the selected-base-type
 * panel, and initializes each child. Deinitialize undoes this: it detaches both handlers, then
 * deinitializes the children in the same order. The two handlers keep the two selection sources
 * apart, so a real pick in one clears the visible pick in the other, and both pass the chosen
 * motor base type (or null) to the details view with different flags. Every child property is null
 * until Initialize has run, so Deinitialize and the handlers depend on it having been called
 * first.
 */
using System;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Frontend.Common;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.DriveSystemViewModels
{
    /// <summary>
    /// The axis, navigator and module id go to the navigatable base. The child view models are
    /// exposed as public properties so the page can bind to each part separately.
    /// </summary>
    public class DimensioningViewModel : NavigatableViewModelBase
    {
        /// <summary>
        /// The same change observer instance is handed to DimSpecs, the drive-system list, the
        /// details view, the selected-base-type panel and the product-articles controller.
        /// </summary>
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// This factory is passed only to DimSpecsViewModel.
        /// </summary>
        private readonly ICuNewUpdateArticleControllerFactory _cuNewUpdateArticleControllerFactory;
        /// <summary>
        /// The backing fields for the child view models stay null until Initialize assigns them.
        /// </summary>
        private MotorRequirementsViewModel _motorRequirementsViewModel;
        private DimSpecsViewModel _dimSpecsViewModel;
        private SelectedBaseTypeViewModel _selectedBaseTypeViewModel;
        /// <summary>
        /// The field is typed as the generic abstract list, but Initialize stores a
        /// DriveSystemListViewModel in it.
        /// </summary>
        private AbstractBaseTypeListViewModel<IServiceBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>, FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult, MotorBaseTypeData> _baseTypeListViewModel;
        private DimensioningHeaderViewModel _dimensioningHeaderViewModel;
        private DriveSystemDetailsViewModel _detailsViewModel;
        private ProductArticlesViewModel _productArticlesViewModel;
        /// <summary>
        /// The ramp-up controller is forwarded only to DriveSystemDetailsViewModel.
        /// </summary>
        private readonly IRampUpController _rampUpController;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        /// <summary>
        /// This load-cycle service and the strategy factory below reach only DimSpecsViewModel.
        /// </summary>
        private readonly IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> _createLoadCycleService;
        private readonly ICreateLoadCycle4DimensioningControllerStrategyFactory _createLoadCycleStateControllerStrategyFactory;
        /// <summary>
        /// The axis is also given to the base class. Initialize reads its current motor and
        /// frequency converter from it to build the update-articles strategy.
        /// </summary>
        private IAxis Axis { get; }
        private ISizerGlobalization Globalization { get; }
        private ISizerPluginPopUpService PopupService { get; }
        private IStatisticService StatisticService { get; }
        private ISizerNavigationService NavigationService { get; }
        private ISizerModuleNameResolver ModuleNameResolver { get; }
        private IServiceBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult> FindSuitableDriveSystems { get; }
        private IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> GetProductSeriesFilter { get; }
        /// <summary>
        /// This is the only filter service exposed publicly. Inside this class it is used only to
        /// construct the drive-system list.
        /// </summary>
        public IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> GetGearboxSeriesFilterService { get; }
        private IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> GetDefaultFactorsForSimpleSelection { get; }
        private IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> GetDriveSystemDetails { get; }
        private IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfiguration { get; }
        private IServiceBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult> GetTorqueFactorForSimpleSelection { get; }
        private IFeatureToggleState FeatureToggleState { get; }
        /// <summary>
        /// The constructor flag is forwarded unchanged as the last boolean of
        /// DriveSystemDetailsViewModel.
        /// </summary>
        private bool EnableBearingLifeTime { get; }

        /// <summary>
        /// Both selection handlers route the chosen motor base type into this view model through
        /// SetMotorToShowDetails.
        /// </summary>
        public DriveSystemDetailsViewModel DetailsViewModel
        {
            get => _detailsViewModel;
            set => SetProperty(ref _detailsViewModel, value, nameof(DetailsViewModel));
        }

        public DimSpecsViewModel DimSpecsViewModel
        {
            get => _dimSpecsViewModel;
            set => SetProperty(ref _dimSpecsViewModel, value, nameof(DimSpecsViewModel));
        }

        public SelectedBaseTypeViewModel SelectedBaseTypeViewModel
        {
            get => _selectedBaseTypeViewModel;
            set => SetProperty(ref _selectedBaseTypeViewModel, value, nameof(SelectedBaseTypeViewModel));
        }

        public MotorRequirementsViewModel MotorRequirementsViewModel
        {
            get => _motorRequirementsViewModel;
            set => SetProperty(ref _motorRequirementsViewModel, value, nameof(MotorRequirementsViewModel));
        }

        /// <summary>
        /// Initialize and Deinitialize attach and detach the list's selection handler through this
        /// property, so each acts on whatever instance the property holds at that moment.
        /// </summary>
        public AbstractBaseTypeListViewModel<IServiceBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>, FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult, MotorBaseTypeData> BaseTypeListViewModel
        {
            get => _baseTypeListViewModel;
            set => SetProperty(ref _baseTypeListViewModel, value, nameof(BaseTypeListViewModel));
        }

        public DimensioningHeaderViewModel DimensioningHeaderViewModel
        {
            get => _dimensioningHeaderViewModel;
            set => SetProperty(ref _dimensioningHeaderViewModel, value, nameof(DimensioningHeaderViewModel));
        }

        public ProductArticlesViewModel ProductArticlesViewModel
        {
            get => _productArticlesViewModel;
            set => SetProperty(ref _productArticlesViewModel, value, nameof(ProductArticlesViewModel));
        }

        /// <summary>
        /// The services and factories from here down are kept only to be handed to the child view
        /// models in Initialize.
        /// </summary>
        private ISS_UpdateArticles UpdateArticles { get; }
        private IConfigurator Configurator { get; }
        private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
        private IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
        private IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }
        private IMechanicalSystemDataFactory MechanicalSystemDataFactory { get; }
        private IDimSpecDataProvider DimSpecDataProvider { get; }

        /// <summary>
        /// This controller is passed only to MotorRequirementsViewModel.
        /// </summary>
        public IRequirementsForMotorController<RequirementsForMotor> RequirementsForMotorController { get; }
        private IDownloadableDatasheet DownLoadableDataSheetLink { get; }
        private ISizerLogger Logger { get; }

        /// <summary>
        /// The constructor stores its dependencies and creates no child view models; sizerNavigator
        /// and currentModuleId are used only by the base constructor.
        /// </summary>
        public DimensioningViewModel(IAxis axis,
            IChangeObserver changeObserver,
            IServiceBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult> findSuitableDriveSystems,
            IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> getProductSeriesFilter,
            IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> getGearboxSeriesFilterService,
            IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> getDefaultFactorsForSimpleSelection,
            IServiceBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult> getTorqueFactorForSimpleSelection,
            IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getDriveSystemDetails,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            ISizerNavigator sizerNavigator,
            SizerModule currentModuleId,
            ISizerGlobalization globalization,
            ISizerPluginPopUpService popupService,
            IStatisticService statisticService,
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver,
            ISS_UpdateArticles updateArticles,
            IConfigurator configurator,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            bool enableBearingLifeTime,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
            IDimSpecDataProvider dimSpecDataProvider,
            IRequirementsForMotorController<RequirementsForMotor> requirementsForMotorController,
            IDownloadableDatasheet downLoadableDataSheetLink,
            IRampUpController rampUpController,
            IFeatureToggleState featureToggleState,
            ISizerLogger logger,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory, 
            IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> createLoadCycleService, 
            ICreateLoadCycle4DimensioningControllerStrategyFactory createLoadCycleStateControllerStrategyFactory) : base(axis, sizerNavigator, currentModuleId)
        {
            // The arguments are assigned without null checks, so a missing dependency shows up
            // only when Initialize or a child uses it.
            Axis = axis;
            _changeObserver = changeObserver;
            _cuNewUpdateArticleControllerFactory = cuNewUpdateArticleControllerFactory;
            FindSuitableDriveSystems = findSuitableDriveSystems;
            GetProductSeriesFilter = getProductSeriesFilter;
            GetGearboxSeriesFilterService = getGearboxSeriesFilterService;
            GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            GetTorqueFactorForSimpleSelection = getTorqueFactorForSimpleSelection;
            GetDriveSystemDetails = getDriveSystemDetails;
            StartConfiguration = startConfiguration;
            Globalization = globalization;
            PopupService = popupService;
            StatisticService = statisticService;
            NavigationService = navigationService;
            ModuleNameResolver = moduleNameResolver;
            EnableBearingLifeTime = enableBearingLifeTime;
            MechanicalSystemDataFactory = mechanicalSystemDataFactory;
            DimSpecDataProvider = dimSpecDataProvider;
            RequirementsForMotorController = requirementsForMotorController;
            DownLoadableDataSheetLink = downLoadableDataSheetLink;
            FeatureToggleState = featureToggleState;
            UpdateArticles = updateArticles;
            Configurator = configurator;
            LoadDataProviderFactory = loadDataProviderFactory;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            ConfigResultsProviderFactory = configResultsProviderFactory;
            _rampUpController = rampUpController;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _createLoadCycleService = createLoadCycleService;
            _createLoadCycleStateControllerStrategyFactory = createLoadCycleStateControllerStrategyFactory;
            Logger = logger;
        }

        /// <summary>
        /// All seven children are constructed and both handlers attached before any child's
        /// Initialize runs. As a result, a selection event raised during child initialization
        /// already finds DetailsViewModel and the other panel in place.
        /// </summary>
        public override void Initialize()
        {
            // A new UpdateArticlesControllerStrategy is built here from the motor and frequency
            // converter the axis holds at this moment, together with the configurator and two
            // fixed flags.
            DimSpecsViewModel = new DimSpecsViewModel(Axis, 
                _changeObserver, 
                PopupService, 
                Globalization, 
                UpdateArticles, 
                new UpdateArticlesControllerStrategy(Axis.GetMotor(), Axis.GetFrequencyConverter(), Configurator, true, false), 
                ConfigInputBuilderFactory, 
                _cuNewUpdateArticleControllerFactory, 
                DimSpecDataProvider,
                FeatureToggleState,
                Logger,
                _auxiliaryInterfacesFactory,
                _createLoadCycleService,
                _createLoadCycleStateControllerStrategyFactory);
            MotorRequirementsViewModel = new MotorRequirementsViewModel(RequirementsForMotorController, Globalization);
            // The drive-system list gets the search, filter, start-configuration and
            // default-factor services. Its MotorSelectionChanged event is subscribed on the next
            // line.
            BaseTypeListViewModel = new DriveSystemListViewModel(FindSuitableDriveSystems, GetProductSeriesFilter, GetGearboxSeriesFilterService, StartConfiguration, GetDefaultFactorsForSimpleSelection, Axis, _changeObserver, Globalization, StatisticService, PopupService, NavigationService, ModuleNameResolver, LoadDataProviderFactory, _auxiliaryInterfacesFactory, ConfigInputBuilderFactory, Logger);
            BaseTypeListViewModel.MotorSelectionChanged += OnMotorSelectionChanged_BaseTypeListViewModel;
            DimensioningHeaderViewModel = new DimensioningHeaderViewModel(Axis);
            // DriveSystemDetailsViewModel receives null as its fifth argument and four false
            // flags, followed by EnableBearingLifeTime. The handlers later tell it which motor to
            // show.
            DetailsViewModel = new DriveSystemDetailsViewModel(Axis, _changeObserver, GetDriveSystemDetails, GetDefaultFactorsForSimpleSelection, null, ConfigResultsProviderFactory, LoadDataProviderFactory, _auxiliaryInterfacesFactory, MechanicalSystemDataFactory, PopupService, Globalization, false, false, false, false, EnableBearingLifeTime, _rampUpController, FeatureToggleState, Logger);
            SelectedBaseTypeViewModel = new SelectedBaseTypeViewModel(GetDriveSystemDetails, StartConfiguration, GetDefaultFactorsForSimpleSelection, GetTorqueFactorForSimpleSelection, ConfigResultsProviderFactory, LoadDataProviderFactory, _auxiliaryInterfacesFactory, Axis, _changeObserver, Globalization, PopupService, ConfigInputBuilderFactory, Logger, StatisticService);
            // The ProductArticlesController is created inline from the axis and change observer,
            // so only ProductArticlesViewModel holds it.
            ProductArticlesViewModel = new ProductArticlesViewModel(Globalization, new ProductArticlesController(Axis, _changeObserver), DownLoadableDataSheetLink);
            // The second selection source is wired here, so from now on either panel can change
            // what the details view shows.
            SelectedBaseTypeViewModel.MotorSelectionChanged += OnMotorSelectionChanged_SelectedBaseTypeViewModel;

            // Children are initialized in the same order in which they are deinitialized below.
            DimSpecsViewModel.Initialize();
            MotorRequirementsViewModel.Initialize();
            BaseTypeListViewModel.Initialize();
            DimensioningHeaderViewModel.Initialize();
            DetailsViewModel.Initialize();
            SelectedBaseTypeViewModel.Initialize();
            ProductArticlesViewModel.Initialize();
        }

        /// <summary>
        /// Both handlers are detached before the children are torn down, so selection events raised
        /// during teardown no longer reach the details view. Calling this before Initialize throws,
        /// because the child properties are still null.
        /// </summary>
        public override void Deinitialize()
        {
            BaseTypeListViewModel.MotorSelectionChanged -= OnMotorSelectionChanged_BaseTypeListViewModel;
            SelectedBaseTypeViewModel.MotorSelectionChanged -= OnMotorSelectionChanged_SelectedBaseTypeViewModel;

            DimSpecsViewModel.Deinitialize();
            MotorRequirementsViewModel.Deinitialize();
            BaseTypeListViewModel.Deinitialize();
            DimensioningHeaderViewModel.Deinitialize();
            DetailsViewModel.Deinitialize();
            SelectedBaseTypeViewModel.Deinitialize();
            ProductArticlesViewModel.Deinitialize();
        }

        /// <summary>
        /// The event arguments are cast with as. If they are not MotorSelectionChangedEventArgs of
        /// BaseTypeListItemViewModel, every conditional access yields null, the clear is skipped
        /// and the details view is given null.
        /// </summary>
        private void OnMotorSelectionChanged_BaseTypeListViewModel(object sender, EventArgs e)
        {
            var driveSystemTypeChangedEventArgs = e as MotorSelectionChangedEventArgs<BaseTypeListItemViewModel>; 
            
            // The other panel is cleared either for a real base type or for a hint item. For
            // example, a hint item with a null MotorBaseType still clears the selected-base-type
            // panel, and then passes null to the details view.
            if (driveSystemTypeChangedEventArgs?.BaseTypeListItemViewModel?.MotorBaseType != null || driveSystemTypeChangedEventArgs?.BaseTypeListItemViewModel?.IsHintItem == true)
            {
                // The backing field is used here; it is the same instance as the
                // SelectedBaseTypeViewModel property.
                _selectedBaseTypeViewModel.ClearMotorSelection4Ui();
            }
            // Selections coming from the list pass false for both flags, which is the only
            // difference from the other handler's call.
            DetailsViewModel.SetMotorToShowDetails(driveSystemTypeChangedEventArgs?.BaseTypeListItemViewModel?.MotorBaseType, false, false);
        }

        /// <summary>
        /// This handler mirrors the list handler but clears the list only for a non-null base type;
        /// hint items are not checked here.
        /// </summary>
        private void OnMotorSelectionChanged_SelectedBaseTypeViewModel(object sender, EventArgs e)
        {
            var driveSystemTypeChangedEventArgs = e as MotorSelectionChangedEventArgs<BaseTypeListItemViewModel>; 
            if (driveSystemTypeChangedEventArgs?.BaseTypeListItemViewModel?.MotorBaseType != null)
            {
                // The list's visible selection is cleared so that only one panel shows a chosen
                // motor at a time.
                _baseTypeListViewModel.ClearMotorSelection4Ui();
            }
            // Selections coming from the selected-base-type panel pass true for both flags. When
            // the base type is null, the details view still receives null.
            DetailsViewModel.SetMotorToShowDetails(driveSystemTypeChangedEventArgs?.BaseTypeListItemViewModel?.MotorBaseType, true, true);
        }
    }
}
