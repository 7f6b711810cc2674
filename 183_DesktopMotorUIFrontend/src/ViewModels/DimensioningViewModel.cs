/*
 * Drives the motor dimensioning screen by building and coordinating a set of child view models.
 * The constructor only stores the injected services and factories. Initialize then creates the
 * children, wires two motor-selection events and initializes every child, and Deinitialize tears
 * them down again. The two selection handlers keep the candidate list and the selected-base-type
 * panel from showing a selection at the same time. Both handlers send the chosen motor to the
 * details panel. A command opens a modal search-by-order-number dialog that is built fresh on each
 * open.
 */
using System;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Frontend.Common;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Load.ApplicationServices.LoadCycle;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_FindMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Converter.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    /// <summary>
    /// Composite screen view model. Every child view model property, OpenSearchDialogCommand and
    /// the event wiring stay null until Initialize runs, so Initialize must come before any
    /// binding, command or handler is used.
    /// </summary>
    public class DimensioningViewModel : NavigatableViewModelBase
    {
        private readonly ISizerPluginPopUpService _popupService;

        /// <summary>
        /// These service fields are handed unchanged to the child view models built in Initialize
        /// or to the search dialog; this class never calls them itself.
        /// </summary>
        private readonly IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult> _findSuitableMotors;
        private readonly IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> _getMotorDetails;
        private readonly IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> _getProductSeriesFilter;
        private readonly IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> _getGearboxSeriesFilterService;
        private readonly IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> _getDetails4Developer;
        private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        private readonly IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult> _getTorqueFactorService;
        private readonly IServiceBase<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult> _findMotorByOrderNumber;
        private readonly ISS_GetImageId _getImageId;
        private readonly IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> _getUpdatedSelectedMotorBaseType;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
        private readonly ICuNewUpdateArticleControllerFactory _cuNewUpdateArticleControllerFactory;
        private readonly IDimSpecDataProvider _dimSpecDataProvider;
        private readonly IRampUpController _rampUpController;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> _createLoadCycleService;
        private readonly ICreateLoadCycle4DimensioningControllerStrategyFactory _createLoadCycleStateControllerStrategyFactory;
        /// <summary>
        /// Passed to the base constructor and to nearly every child. Its GetMotor and
        /// GetFrequencyConverter results also seed the update-articles strategy given to
        /// DimSpecsViewModel.
        /// </summary>
        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly IStatisticService _statisticService;
        private readonly ISizerNavigationService _navigationService;
        private readonly ISizerModuleNameResolver _moduleNameResolver;
        /// <summary>
        /// Null when article text logging is disabled, and that null is passed on to every child
        /// that takes a logger.
        /// </summary>
        private readonly ISizerLogger _sizerLogger;
        private readonly IDownloadableDatasheet _downLoadableDataSheetLink;

        /// <summary>Service to upload articles</summary>
        private ISS_UpdateArticles UpdateArticles { get; }
        /// <summary>
        /// Used only to build the UpdateArticlesControllerStrategy for DimSpecsViewModel.
        /// </summary>
        private IConfigurator Configurator { get; }

        /// <summary>
        /// Used only by the order-number search dialog created in OnOpenSearchDialog.
        /// </summary>
        private INonGearedInfoExtractor<MotorBaseTypeData> Extractor { get; }
        /// <summary>
        /// Exposed publicly as well as passed into MotorRequirementsViewModel when Initialize
        /// builds it.
        /// </summary>
        public IRequirementsForMotorController<RequirementsForMotor> RequirementsForMotorController { get; }
        public IProductMigrator ProductMigrator { get; }
        public IFeatureToggleState FeatureToggleState { get; }

        /// <summary>
        /// Backing fields for the child view model properties. The handlers, Initialize and
        /// Deinitialize use these fields directly once the properties have been assigned.
        /// </summary>
        private SelectedBaseTypeViewModel _selectedBaseTypeViewModel;
        /// <summary>
        /// Declared with the generic abstract list type; Initialize always assigns a
        /// MotorListViewModel here.
        /// </summary>
        private AbstractBaseTypeListViewModel<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>, FindSuitableMotorsInput, FindSuitableMotorsResult, MotorBaseTypeData> _baseTypeListViewModel;
        private DetailsViewModel _detailsViewModel;
        private MotorRequirementsViewModel _motorRequirementsViewModel;
        private DimSpecsViewModel _dimSpecsViewModel;
        /// <summary>
        /// Replaced with a new instance on every OnOpenSearchDialog call and not exposed through a
        /// property.
        /// </summary>
        private SearchOrderNumberDialogViewModel _searchOrderNumberDialogViewModel;
        private DimensioningHeaderViewModel _dimensioningHeaderViewModel;
        private ProductArticlesViewModel _productArticlesViewModel;


        public DimensioningViewModel(ISizerPluginPopUpService popupService,
            IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult> findSuitableMotors,
            IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails,
            IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> getMotorSeriesFilterService,
            IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> getGearboxSeriesFilterService,
            IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult> getTorqueFactorService,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerDesktopGlobalization globalization,
            IStatisticService statisticService,
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult> findMotorByOrderNumber,
            ISS_GetImageId getImageId,
            ISizerNavigator sizerNavigator,
            SizerModule currentModuleId,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> getUpdatedSelectedMotorBaseType,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
            bool isArticleTextLoggingEnabled,
            ISizerLogging sizerLogging,
            ISS_UpdateArticles updateArticles,
            IConfigurator configurator,
            INonGearedInfoExtractor<MotorBaseTypeData> extractor,
            IDimSpecDataProvider dimSpecDataProvider,
            IRequirementsForMotorController<RequirementsForMotor> requirementsForMotorController,
            IDownloadableDatasheet downLoadableDataSheetLink,
            IRampUpController rampUpController,
            IProductMigrator productMigrator,
            IFeatureToggleState featureToggleState,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> createLoadCycleService,
            ICreateLoadCycle4DimensioningControllerStrategyFactory createLoadCycleStateControllerStrategyFactory)
            : base(axis, sizerNavigator, currentModuleId)
        {
            _axis = axis;
            _changeObserver = changeObserver;
            _popupService = popupService;
            _findSuitableMotors = findSuitableMotors;
            _getMotorDetails = getMotorDetails;
            _getProductSeriesFilter = getMotorSeriesFilterService;
            _getGearboxSeriesFilterService = getGearboxSeriesFilterService;
            _getDetails4Developer = getDetails4DeveloperService;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _getTorqueFactorService = getTorqueFactorService;
            _globalization = globalization;
            _statisticService = statisticService;
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;
            _startConfiguration = startConfiguration;
            _findMotorByOrderNumber = findMotorByOrderNumber;
            _getImageId = getImageId;
            _getUpdatedSelectedMotorBaseType = getUpdatedSelectedMotorBaseType;
            // The logger is requested under the class name, so its name is
            // "DimensioningViewModel". It is requested only when the flag is true; otherwise the
            // field stays null.
            _sizerLogger = isArticleTextLoggingEnabled ? sizerLogging.GetLogger($"{nameof(DimensioningViewModel)}") : null;
            _loadDataProviderFactory = loadDataProviderFactory;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
            _cuNewUpdateArticleControllerFactory = cuNewUpdateArticleControllerFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _configResultsProviderFactory = configResultsProviderFactory;
            
            UpdateArticles = updateArticles; // Service to upload articles
            Configurator = configurator;
            Extractor = extractor;
            RequirementsForMotorController = requirementsForMotorController;
            ProductMigrator = productMigrator;
            FeatureToggleState = featureToggleState;
            _rampUpController = rampUpController;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _createLoadCycleService = createLoadCycleService;
            _createLoadCycleStateControllerStrategyFactory = createLoadCycleStateControllerStrategyFactory;
            _dimSpecDataProvider = dimSpecDataProvider;
            _downLoadableDataSheetLink = downLoadableDataSheetLink;
        }

        #region Properties

        /// <summary>
        /// Each child property setter goes through SetProperty, so views bound to these properties
        /// can pick up the instances Initialize assigns.
        /// </summary>
        public SelectedBaseTypeViewModel SelectedBaseTypeViewModel
        {
            get => _selectedBaseTypeViewModel;
            set => SetProperty(ref _selectedBaseTypeViewModel, value);
        }

        /// <summary>
        /// Typed as the abstract list view model so bindings depend only on the base contract; the
        /// concrete instance is a MotorListViewModel.
        /// </summary>
        public AbstractBaseTypeListViewModel<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>, FindSuitableMotorsInput, FindSuitableMotorsResult, MotorBaseTypeData> BaseTypeListViewModel
        {
            get => _baseTypeListViewModel;
            set => SetProperty(ref _baseTypeListViewModel, value);
        }
        
        public DetailsViewModel DetailsViewModel
        {
            get => _detailsViewModel;
            set => SetProperty(ref _detailsViewModel, value);
        }
        
        public MotorRequirementsViewModel MotorRequirementsViewModel
        {
            get => _motorRequirementsViewModel;
            set => SetProperty(ref _motorRequirementsViewModel, value);
        }
        
        public DimSpecsViewModel DimSpecsViewModel
        {
            get => _dimSpecsViewModel;
            set => SetProperty(ref _dimSpecsViewModel, value);
        }
        
        public DimensioningHeaderViewModel DimensioningHeaderViewModel
        {
            get => _dimensioningHeaderViewModel;
            set => SetProperty(ref _dimensioningHeaderViewModel, value);
        }

        public ProductArticlesViewModel ProductArticlesViewModel
        {
            get => _productArticlesViewModel;
            set => SetProperty(ref _productArticlesViewModel, value);
        }
        
        #endregion
        
        #region Commands
        
        /// <summary>
        /// The setter is private and only Initialize assigns it, so the command is null before
        /// Initialize. Its CanExecute always returns true.
        /// </summary>
        public DelegateCommand OpenSearchDialogCommand { get; private set; }
        
        #endregion

        #region Event handlers
        
        /// <summary>
        /// Runs when the candidate list changes selection. If the list now holds a real motor or a
        /// hint item, the selected-base-type panel's UI selection is cleared so only one side
        /// appears selected. The details panel is updated in every case, even with a null motor.
        /// </summary>
        private void OnMotorSelectionChanged_BaseTypeListViewModel(object sender, EventArgs e)
        {
            // The as cast gives null for any other EventArgs type. The null-conditional chain then
            // makes the condition false and passes a null motor to the details panel.
            var eventArgs = e as MotorSelectionChangedEventArgs<BaseTypeListItemViewModel>;

            if (eventArgs?.BaseTypeListItemViewModel?.MotorBaseType != null ||
                eventArgs?.BaseTypeListItemViewModel?.IsHintItem == true)
            {
                _selectedBaseTypeViewModel.ClearMotorSelection4Ui();
            }

            // Called with false, false for list selections, whereas the selected-base-type handler
            // passes true, true.
            DetailsViewModel.SetMotorToShowDetails(eventArgs?.BaseTypeListItemViewModel?.MotorBaseType, false, false);
        }

        /// <summary>
        /// Mirror of the list handler, except that only a real motor clears the list's UI
        /// selection; hint items are not checked here.
        /// </summary>
        private void OnMotorSelectionChanged_SelectedBaseTypeViewModel(object sender, EventArgs e)
        {
            var eventArgs = e as MotorSelectionChangedEventArgs<BaseTypeListItemViewModel>;            
            
            if (eventArgs?.BaseTypeListItemViewModel?.MotorBaseType != null)
            {
                _baseTypeListViewModel.ClearMotorSelection4Ui();
            }

            // Called with true, true, marking the motor as coming from the selected-base-type
            // panel rather than from the candidate list.
            DetailsViewModel.SetMotorToShowDetails(eventArgs?.BaseTypeListItemViewModel?.MotorBaseType, true, true);
        }

        #endregion
        
        /// <summary>
        /// All children are constructed and both selection events are subscribed before any child's
        /// Initialize is called. Any selection event raised while the children initialize therefore
        /// already reaches the handlers.
        /// </summary>
        public override void Initialize()
        {
            OpenSearchDialogCommand = new DelegateCommand(OnOpenSearchDialog, OnOpenSearchDialogCanExecute);
            DimensioningHeaderViewModel = new DimensioningHeaderViewModel(_axis);
            
            SelectedBaseTypeViewModel =
                new SelectedBaseTypeViewModel(_getMotorDetails, _axis, 
                    _changeObserver, _globalization, _getTorqueFactorService,
                    _startConfiguration, _popupService, _getUpdatedSelectedMotorBaseType, _loadDataProviderFactory,
                    _configResultsProviderFactory, ProductMigrator, FeatureToggleState, _configInputBuilderFactory, _sizerLogger, _statisticService, _auxiliaryInterfacesFactory);

            // This handler clears _baseTypeListViewModel and updates DetailsViewModel, so both
            // must be assigned before the event is raised.
            SelectedBaseTypeViewModel.MotorSelectionChanged += OnMotorSelectionChanged_SelectedBaseTypeViewModel;

            BaseTypeListViewModel = new MotorListViewModel(
                _findSuitableMotors, _getProductSeriesFilter, _getGearboxSeriesFilterService,
                _startConfiguration, _getDefaultFactorsForSimpleSelection, 
                _axis, _changeObserver,  
                _globalization, _statisticService, _popupService,
                _navigationService, _moduleNameResolver, _loadDataProviderFactory, _configInputBuilderFactory, _sizerLogger, _auxiliaryInterfacesFactory);

            // Both handlers rely on DetailsViewModel, assigned just below, and each clears the
            // other's selection. All three must therefore exist before a selection is handled.
            BaseTypeListViewModel.MotorSelectionChanged += OnMotorSelectionChanged_BaseTypeListViewModel;

            // The literal false arguments fix this details instance's options when it is
            // constructed; they are not changed later in this class.
            DetailsViewModel = new DetailsViewModel(
                _popupService, _getMotorDetails, _getDetails4Developer, _getDefaultFactorsForSimpleSelection,
                _axis, _changeObserver,
                false, false, false, 
                _globalization,
                false,  
                _configResultsProviderFactory, _loadDataProviderFactory, _mechanicalSystemDataFactory, _rampUpController, FeatureToggleState, _sizerLogger, _auxiliaryInterfacesFactory);
            
            MotorRequirementsViewModel = new MotorRequirementsViewModel(RequirementsForMotorController, _globalization);
            
            // GetMotor and GetFrequencyConverter are called once here, on each Initialize. The
            // resulting strategy, together with the update-articles and load-cycle services, goes
            // only to DimSpecsViewModel.
            DimSpecsViewModel = new DimSpecsViewModel(_axis, _changeObserver, _popupService, _globalization, UpdateArticles, new UpdateArticlesControllerStrategy(_axis.GetMotor(),_axis.GetFrequencyConverter(), Configurator), _configInputBuilderFactory, _cuNewUpdateArticleControllerFactory, _dimSpecDataProvider, FeatureToggleState, _sizerLogger, _auxiliaryInterfacesFactory, _createLoadCycleService, _createLoadCycleStateControllerStrategyFactory);
            
            // A new ProductArticlesController is created from the axis and change observer on
            // every Initialize.
            ProductArticlesViewModel = new ProductArticlesViewModel(_globalization,new ProductArticlesController(_axis, _changeObserver) , _downLoadableDataSheetLink);  

            // Details are initialized first and the header and articles last. This order differs
            // from the one used in Deinitialize.
            _detailsViewModel.Initialize();
            _selectedBaseTypeViewModel.Initialize();
            _baseTypeListViewModel.Initialize();
            _motorRequirementsViewModel.Initialize();
            _dimSpecsViewModel.Initialize();
            _dimensioningHeaderViewModel.Initialize();
            _productArticlesViewModel.Initialize();
        }

        /// <summary>
        /// Calls Deinitialize on each child while leaving the child properties assigned. A later
        /// Initialize replaces them all with new instances and subscribes the handlers again.
        /// </summary>
        public override void Deinitialize()
        {
            _selectedBaseTypeViewModel.Deinitialize();
            _baseTypeListViewModel.Deinitialize();
            _detailsViewModel.Deinitialize();
            _motorRequirementsViewModel.Deinitialize();
            _dimSpecsViewModel.Deinitialize();
            _dimensioningHeaderViewModel.Deinitialize();
            _productArticlesViewModel.Deinitialize();
        }
   
        /// <summary> Creates SearchOrderNrDialogVm and starts a modal dialog in which the orderNumber can be entered.
        /// Stores a reference to this created VM but keeps it inactive.</summary>
        public void OnOpenSearchDialog()
        {
            // A new dialog view model is built on every open, so no search text or result carries
            // over from a previous dialog.
            _searchOrderNumberDialogViewModel = new SearchOrderNumberDialogViewModel(_axis, _findMotorByOrderNumber, _getDefaultFactorsForSimpleSelection,
                _getImageId,
                _globalization, _sizerLogger, _configInputBuilderFactory, Extractor, _auxiliaryInterfacesFactory);
            // The culture is set before Initialize so the dialog initializes with the current
            // culture already in place.
            _searchOrderNumberDialogViewModel.CultureInfo = _globalization.GetCurrentCulture();
            _searchOrderNumberDialogViewModel.Initialize();

            // The footer offers OK and Cancel, and the header close button reuses CancelCommand,
            // so closing the window acts the same as pressing Cancel.
            SizerPopupDefinition def = new SizerPopupDefinition()
            {
                Content = _searchOrderNumberDialogViewModel,
                Size = SizerPopUpSize.Small,
                Position = SizerPopUpPosition.Center,
                TitleTextId = "ID_Search_Title",
                Buttons = SizerPopupFooterButtons.OkCancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                OkCommand = _searchOrderNumberDialogViewModel.OkCommand,
                CancelCommand = _searchOrderNumberDialogViewModel.CancelCommand,
                CloseCommand = _searchOrderNumberDialogViewModel.CancelCommand,
            };

            // Deinitialize runs only after ShowModal returns, meaning after the modal dialog has
            // closed. If _popupService is null, no dialog is shown and the dialog view model is
            // initialized and immediately deinitialized.
            _popupService?.ShowModal(def);
            _searchOrderNumberDialogViewModel.Deinitialize();
        }

        /// <summary>
        /// Always returns true, so the command is never disabled and nothing has to raise
        /// CanExecuteChanged for it.
        /// </summary>
        public bool OnOpenSearchDialogCanExecute()
        {
            return true;
        }
    }
}
