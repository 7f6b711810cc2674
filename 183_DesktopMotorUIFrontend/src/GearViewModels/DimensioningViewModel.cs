/*
 * Builds and coordinates the geared-motor dimensioning screen out of seven child view models: a
 * header, a selected-base-type panel, a list of suitable geared motors, a details panel, motor
 * requirements, dimensioning specs and product articles. The constructor only stores injected
 * services. Initialize creates the children from those services, subscribes to the two selection
 * panels and then initializes every child. Deinitialize releases the children. When either
 * selection panel raises MotorSelectionChanged, the handlers clear the other panel's UI selection
 * and pass the chosen motor base type to the details panel. A separate order-number search dialog
 * is built each time it is opened, shown modally and then deinitialized.
 */
using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Frontend.Common;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.ViewModels;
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
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_FindGearedMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using ISizerLogger = Siemens.Sizer.Logging.Interfaces.ISizerLogger;
using SizerModule = Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule;

namespace Desktop.Motor.UI.Frontend.GearViewModels
{
    /// <summary>
    /// Screen-level view model whose child view models and search command are null until Initialize
    /// runs, so Deinitialize and the selection handlers depend on Initialize having been called
    /// first.
    /// </summary>
    public class DimensioningViewModel : NavigatableViewModelBase
    {
        /// <summary>
        /// Child view model backing fields, assigned through their properties in Initialize and
        /// read directly by the event handlers and Deinitialize.
        /// </summary>
        private SelectedBaseTypeViewModel _selectedBaseTypeViewModel;
        /// <summary>
        /// Declared with the abstract list type bound to the find-suitable-geared-motors service;
        /// Initialize stores a GearListViewModel here.
        /// </summary>
        private AbstractBaseTypeListViewModel<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>, FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult, MotorBaseTypeData> _baseTypeListViewModel;
        private GearedDetailsViewModel _gearedDetailsViewModel;
        private MotorRequirementsViewModel _motorRequirementsViewModel;
        private DimSpecsViewModel _dimSpecsViewModel;
        /// <summary>
        /// Replaced with a new instance on every call to OnOpenSearchDialog and deinitialized when
        /// that call ends, so it never outlives one dialog session.
        /// </summary>
        private GearedSearchOrderNumberDialogViewModel _gearedSearchOrderNumberDialogViewModel;
        private DimensioningHeaderViewModel _dimensioningHeaderViewModel;
        private ProductArticlesViewModel _productArticlesViewModel;
        
        /// <summary>
        /// Injected services are held only to be handed to the child view models in Initialize or
        /// to the search dialog in OnOpenSearchDialog; this class does not call most of them
        /// itself.
        /// </summary>
        private readonly ISizerPluginPopUpService _popupService;
        private readonly IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult> _findSuitableMotors;
        private readonly IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> _getGearedMotorDetails;
        private readonly IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> _getProductSeriesFilter;
        private readonly IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> _getGearboxSeriesFilterService;
        private readonly IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> _getDetails4Developer;
        private readonly IServiceBase<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult> _getAvailableGearedMotor;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        private readonly IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult> _getTorqueFactorService;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly IStatisticService _statisticService;
        private readonly ISizerNavigationService _navigationService;
        private readonly ISizerModuleNameResolver _moduleNameResolver;
        private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
        private readonly IServiceBase<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult> _findGearedMotorByOrderNumber;
        private readonly ISS_GetImageId _getImageId;
        private readonly IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> _getUpdatedSelectedMotorBaseType;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly ISizerLogger _sizerLogger;
        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;
        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
        private readonly ICuNewUpdateArticleControllerFactory _cuNewUpdateArticleControllerFactory;
        private readonly IDimSpecDataProvider _dimSpecDataProvider;
        private readonly IDownloadableDatasheet _downLoadableDataSheetLink;
        private readonly IRampUpController _rampUpController;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> _createLoadCycleService;
        private readonly ICreateLoadCycle4DimensioningControllerStrategyFactory _createLoadCycleStateControllerStrategyFactory;

        /// <summary>
        /// Read in the constructor to decide whether a logger is created, and passed on to the
        /// selected-type, list, details and spec child view models.
        /// </summary>
        private IFeatureToggleState FeatureToggleState { get; }
        
        private ISS_UpdateArticles UpdateArticles { get; }
        
        private IConfigurator Configurator { get; }

        private IGearedInfoExtractor<GearedMotorOrDriveSystemData> GearedInfoExtractor { get; }

        /// <summary>
        /// Public so the view can reach it; Initialize passes it to MotorRequirementsViewModel.
        /// </summary>
        public IRequirementsForMotorController<RequirementsForMotor> RequirementsForMotorController { get;  }
        
        /// <summary>
        /// Passed to SelectedBaseTypeViewModel when Initialize builds it.
        /// </summary>
        public IProductMigrator ProductMigrator { get; }

        
        /// <summary>
        /// Only stores dependencies. The axis, sizerNavigator and currentModuleId go to the base
        /// class, and this class keeps its own reference only to the axis. No child view model is
        /// created here, so nothing works until Initialize.
        /// </summary>
        public DimensioningViewModel(
            ISizerPluginPopUpService popupService,
            IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult> findSuitableMotors,
            IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedGearedMotorDetails,
            IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> getMotorSeriesFilterService,
            IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> getGearboxSeriesFilterService,
            IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService,
            IServiceBase<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult> getAvailableGearedMotor,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult> getTorqueFactorService,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerDesktopGlobalization globalization,
            IStatisticService statisticService,
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult> findGearedMotorByOrderNumber,
            ISS_GetImageId getImageId,
            ISizerNavigator sizerNavigator,
            SizerModule currentModuleId,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> getUpdatedSelectedMotorBaseType,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IFeatureToggleState featureToggleState,
            ISizerLogging sizerLogging,
            ISS_UpdateArticles updateArticles,
            IConfigurator configurator,
            IGearedInfoExtractor<GearedMotorOrDriveSystemData> extractor,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
            IDimSpecDataProvider dimSpecDataProvider,
            IRequirementsForMotorController<RequirementsForMotor> requirementsForMotorController,
            IDownloadableDatasheet downLoadableDataSheetLink,
            IRampUpController rampUpController,
            IProductMigrator productMigrator,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> createLoadCycleService,
            ICreateLoadCycle4DimensioningControllerStrategyFactory createLoadCycleStateControllerStrategyFactory) : base(axis, sizerNavigator, currentModuleId)
        {
            _axis = axis;
            _changeObserver = changeObserver;
            _popupService = popupService;
            _findSuitableMotors = findSuitableMotors;
            _getGearedMotorDetails = getGearedGearedMotorDetails;
            _getProductSeriesFilter = getMotorSeriesFilterService;
            _getGearboxSeriesFilterService = getGearboxSeriesFilterService;
            _getDetails4Developer = getDetails4DeveloperService;
            _getAvailableGearedMotor = getAvailableGearedMotor;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _getTorqueFactorService = getTorqueFactorService;
            _globalization = globalization;
            _statisticService = statisticService;
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;
            _startConfiguration = startConfiguration;
            _findGearedMotorByOrderNumber = findGearedMotorByOrderNumber;
            _getImageId = getImageId;
            _getUpdatedSelectedMotorBaseType = getUpdatedSelectedMotorBaseType;
            _loadDataProviderFactory = loadDataProviderFactory;
            _configResultsProviderFactory = configResultsProviderFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _cuNewUpdateArticleControllerFactory = cuNewUpdateArticleControllerFactory;
            FeatureToggleState = featureToggleState;
            // The logger exists only while the EnableArticleTextLogging toggle is set. Otherwise
            // _sizerLogger stays null, and that null is what each child view model and the search
            // dialog receive.
            _sizerLogger = FeatureToggleState.EnableArticleTextLogging ? sizerLogging.GetLogger("DimensioningViewModel") : null;
            UpdateArticles = updateArticles;
            Configurator = configurator;
            GearedInfoExtractor = extractor;
            RequirementsForMotorController = requirementsForMotorController;
            _downLoadableDataSheetLink = downLoadableDataSheetLink;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
            _dimSpecDataProvider = dimSpecDataProvider;
            _rampUpController = rampUpController;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _createLoadCycleService = createLoadCycleService;
            _createLoadCycleStateControllerStrategyFactory = createLoadCycleStateControllerStrategyFactory;
            ProductMigrator = productMigrator;
        }

        /// <summary>
        /// Child view model properties all follow the same pattern: the getter returns the backing
        /// field and the setter goes through the base class SetProperty. Initialize assigns through
        /// these setters.
        /// </summary>
        public SelectedBaseTypeViewModel SelectedBaseTypeViewModel
        {
            get { return _selectedBaseTypeViewModel; }
            set { SetProperty(ref _selectedBaseTypeViewModel, value); }
        }

        public AbstractBaseTypeListViewModel<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>, FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult, MotorBaseTypeData> BaseTypeListViewModel
        {
            get { return _baseTypeListViewModel; }
            set { SetProperty(ref _baseTypeListViewModel, value); }
        }

        public GearedDetailsViewModel GearedDetailsViewModel
        {
            get { return _gearedDetailsViewModel; }
            set { SetProperty(ref _gearedDetailsViewModel, value); }
        }

        public MotorRequirementsViewModel MotorRequirementsViewModel
        {
            get { return _motorRequirementsViewModel; }
            set { SetProperty(ref _motorRequirementsViewModel, value); }
        }

        public DimSpecsViewModel DimSpecsViewModel
        {
            get { return _dimSpecsViewModel; }
            set { SetProperty(ref _dimSpecsViewModel, value); }
        }

        public DimensioningHeaderViewModel DimensioningHeaderViewModel
        {
            get { return _dimensioningHeaderViewModel; }
            set { SetProperty(ref _dimensioningHeaderViewModel, value); }
        }

        public ProductArticlesViewModel ProductArticlesViewModel
        {
            get { return _productArticlesViewModel; }
            set { SetProperty(ref _productArticlesViewModel, value); }
        }
        
        /// <summary>
        /// Created in Initialize with a can-execute check that always returns true. Until
        /// Initialize runs it is null.
        /// </summary>
        public DelegateCommand OpenSearchDialogCommand { get; private set; }

        /// <summary>
        /// Handles selection in the suitable-motors list. If the event args are not
        /// MotorSelectionChangedEventArgs&lt;BaseTypeListItemViewModel&gt;, changedEvent is null,
        /// nothing is cleared, and null reaches the details panel. The two flags passed here are
        /// false, false, while the selected-type handler passes true, true.
        /// </summary>
        private void OnMotorSelectionChanged_BaseTypeListViewModel(object sender, EventArgs e)
        {
            var changedEvent = e as MotorSelectionChangedEventArgs<BaseTypeListItemViewModel>;
            // The selected panel is cleared for a real base type and also for a hint item. A hint
            // item with no base type therefore clears the selected panel and sends null to the
            // details panel.
            if (changedEvent?.BaseTypeListItemViewModel?.MotorBaseType != null
                || changedEvent?.BaseTypeListItemViewModel?.IsHintItem == true)
            {
                _selectedBaseTypeViewModel.ClearMotorSelection4Ui();
            }
            _gearedDetailsViewModel.SetMotorToShowDetails(changedEvent?.BaseTypeListItemViewModel?.MotorBaseType, false, false);
        }

        /// <summary>
        /// Handles selection in the selected-base-type panel. It mirrors the list handler, but only
        /// a non-null base type clears the list selection; hint items are not tested here.
        /// </summary>
        private void OnMotorSelectionChanged_SelectedBaseTypeViewModel(object sender, EventArgs e)
        {
            var changedEvent = e as MotorSelectionChangedEventArgs<BaseTypeListItemViewModel>;
            if (changedEvent?.BaseTypeListItemViewModel?.MotorBaseType != null)
            {
                _baseTypeListViewModel.ClearMotorSelection4Ui();
            }
            // Runs even when nothing was cleared, so a null or unexpected event still pushes null
            // into the details panel, here with both flags true.
            _gearedDetailsViewModel.SetMotorToShowDetails(changedEvent?.BaseTypeListItemViewModel?.MotorBaseType, true, true);
        }


        /// <summary>
        /// Runs in three steps: create the command, build every child from the stored services,
        /// then initialize each child. Both MotorSelectionChanged subscriptions are attached before
        /// any child's Initialize runs. The handlers use _selectedBaseTypeViewModel and
        /// _gearedDetailsViewModel, which are both assigned before the first child initializes.
        /// </summary>
        public override void Initialize()
        {         
            OpenSearchDialogCommand = new DelegateCommand(OnOpenSearchDialog, OnOpenSearchDialogCanExecute);
            DimensioningHeaderViewModel = new DimensioningHeaderViewModel(_axis);
            // SelectedBaseTypeViewModel is created before the list, because the list's handler
            // clears selection on it.
            SelectedBaseTypeViewModel = new SelectedBaseTypeViewModel(_getGearedMotorDetails, _getAvailableGearedMotor, _startConfiguration, _getDefaultFactorsForSimpleSelection, _getTorqueFactorService, _axis, _changeObserver, _globalization, _popupService, _getUpdatedSelectedMotorBaseType, _loadDataProviderFactory, _configResultsProviderFactory, ProductMigrator, FeatureToggleState, _configInputBuilderFactory, _sizerLogger, _statisticService, _auxiliaryInterfacesFactory);
            SelectedBaseTypeViewModel.MotorSelectionChanged += OnMotorSelectionChanged_SelectedBaseTypeViewModel;
            // The concrete GearListViewModel is stored through the abstract-typed property, and
            // its selection events go to the list handler.
            BaseTypeListViewModel = new GearListViewModel(_findSuitableMotors, _getProductSeriesFilter, _getGearboxSeriesFilterService, _startConfiguration, _getDefaultFactorsForSimpleSelection, _axis, _changeObserver, _globalization, _statisticService, _popupService, _navigationService, _moduleNameResolver, _loadDataProviderFactory, _configInputBuilderFactory, FeatureToggleState, _sizerLogger, _auxiliaryInterfacesFactory);
            BaseTypeListViewModel.MotorSelectionChanged += OnMotorSelectionChanged_BaseTypeListViewModel;
            // The details panel receives literal false and true-or-false flags in fixed positions;
            // keep the argument order when changing this call.
            GearedDetailsViewModel = new GearedDetailsViewModel(_popupService, _getGearedMotorDetails, _getDetails4Developer, _getDefaultFactorsForSimpleSelection, FeatureToggleState, _axis, _changeObserver, false, false, false, _globalization, false, _configResultsProviderFactory, _loadDataProviderFactory, _mechanicalSystemDataFactory, _rampUpController, _sizerLogger, _auxiliaryInterfacesFactory);
            MotorRequirementsViewModel = new MotorRequirementsViewModel(RequirementsForMotorController, _globalization);
            // The update-articles strategy reads the axis's motor and frequency converter once, at
            // the time Initialize runs, and is built together with the configurator.
            DimSpecsViewModel = new DimSpecsViewModel(_axis, _changeObserver, _popupService, _globalization, UpdateArticles, new UpdateArticlesControllerStrategy(_axis.GetMotor(), _axis.GetFrequencyConverter(), Configurator), _configInputBuilderFactory, _cuNewUpdateArticleControllerFactory, _dimSpecDataProvider, FeatureToggleState, _sizerLogger, _auxiliaryInterfacesFactory,  _createLoadCycleService, _createLoadCycleStateControllerStrategyFactory);
            // A new ProductArticlesController over the same axis and change observer is created on
            // every Initialize.
            ProductArticlesViewModel = new ProductArticlesViewModel(_globalization, new ProductArticlesController(_axis, _changeObserver), _downLoadableDataSheetLink);

            // The details panel is initialized before the two selection panels. If either panel
            // raises MotorSelectionChanged during its own Initialize, the SetMotorToShowDetails
            // call then reaches a details panel that is already initialized.
            _gearedDetailsViewModel.Initialize();
            _selectedBaseTypeViewModel.Initialize();
            _baseTypeListViewModel.Initialize();
            _motorRequirementsViewModel.Initialize();
            _dimSpecsViewModel.Initialize();
            _dimensioningHeaderViewModel.Initialize();
            _productArticlesViewModel.Initialize();
        }

        /// <summary>
        /// Deinitializes every child that Initialize created, starting with the two selection
        /// panels and then the details panel. It uses the fields directly, so calling it before
        /// Initialize would dereference null.
        /// </summary>
        public override void Deinitialize()
        {
            _selectedBaseTypeViewModel.Deinitialize();
            _baseTypeListViewModel.Deinitialize();
            _gearedDetailsViewModel.Deinitialize();
            _motorRequirementsViewModel.Deinitialize();
            _dimSpecsViewModel.Deinitialize();
            _dimensioningHeaderViewModel.Deinitialize();
            _productArticlesViewModel.Deinitialize();
        }

        /// <summary>
        /// Builds a fresh search dialog for each opening. It then shows the dialog modally and
        /// deinitializes it once ShowModal returns. If _popupService is null, no dialog is shown,
        /// but the dialog is still created, initialized and deinitialized.
        /// </summary>
        public void OnOpenSearchDialog()
        {
            _gearedSearchOrderNumberDialogViewModel = new GearedSearchOrderNumberDialogViewModel(_axis,_findGearedMotorByOrderNumber, _getDefaultFactorsForSimpleSelection, _getImageId, _globalization, _sizerLogger, _configInputBuilderFactory, _auxiliaryInterfacesFactory, GearedInfoExtractor);
            // The current culture is assigned before the dialog's Initialize, so the culture is
            // already set when Initialize runs.
            _gearedSearchOrderNumberDialogViewModel.CultureInfo = _globalization.GetCurrentCulture();
            _gearedSearchOrderNumberDialogViewModel.Initialize();
            
            // The header close button is bound to CancelCommand, the same command as the Cancel
            // footer button, so closing the popup acts as a cancel. Only OK runs the dialog's
            // OkCommand.
            var popupDefinition = new SizerPopupDefinition
            {
                Content = _gearedSearchOrderNumberDialogViewModel,
                Size = SizerPopUpSize.Default,
                Position = SizerPopUpPosition.Center,
                TitleTextId = "ID_Search_Title",
                Buttons = SizerPopupFooterButtons.Ok | SizerPopupFooterButtons.Cancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                
                OkCommand = _gearedSearchOrderNumberDialogViewModel.OkCommand,
                CancelCommand = _gearedSearchOrderNumberDialogViewModel.CancelCommand,
                CloseCommand = _gearedSearchOrderNumberDialogViewModel.CancelCommand,
            };
            
            _popupService?.ShowModal(popupDefinition);
            
            // Runs right after ShowModal returns, so the dialog's lifetime is limited to this
            // call.
            _gearedSearchOrderNumberDialogViewModel.Deinitialize();

        }

        /// <summary>
        /// The search command is always executable. This check exists only so DelegateCommand has a
        /// can-execute delegate.
        /// </summary>
        public bool OnOpenSearchDialogCanExecute()
        {
            return true;
        }
    }
}
