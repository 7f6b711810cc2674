using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.RampUp;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.GearedMotor;
using Desktop.Motor.UI.Frontend.Common.Models;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.GearModels;
using Desktop.Motor.UI.Printing;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.GearViewModels
{
    /// <summary>
    /// The generic arguments bind the inherited controller plumbing to the geared-motor details
    /// service, its input type and its result type.
    /// </summary>
    public class GearedDetailsViewModel : AbstractDetailsViewModel<IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>, GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>
    {
        /// <summary>
        /// Derived flag: it is true only while the gearbox details are expanded and
        /// GearBoxProductDetailsCollection holds at least one entry. Both setters that affect it
        /// recompute it.
        /// </summary>
        private bool _showProductDetails;
        private ObservableCollection<SuitabilityDetailModel> _motorGearboxCombinationSuitabilityCollection;
        private ObservableCollection<SuitabilityDetailModel> _gearBoxSuitabilityCollection;
        private ObservableCollection<SuitabilityDetailModel> _gearBoxProductDetailsCollection;
        private ObservableCollection<SuitabilityDetailModel> _integratedMotorCollection;
        private ObservableCollection<SuitabilityDetailModel> _integratedConverterCollection;
        private ObservableCollection<SuitabilityDetailModel> _regenerativePowerCollection;
        private DetailModel _minConstantFrequency;
        /// <summary>
        /// Switched on only by HandleDeveloperInfoButton. SetVisibilityFlags also copies it into
        /// MinConstFreqIsVisible.
        /// </summary>
        private bool _devInfoButtonIsVisible = default;
        private bool _minConstFreqIsVisible = default;
        private DeveloperInfoViewModel _developerInfoViewModel;
        /// <summary>
        /// This class never calls the service itself; it is only handed to the
        /// ControllerStateMachine in Initialize.
        /// </summary>
        private readonly IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> _getGearedMotorDetails;
        /// <summary>
        /// Only passed on to the DeveloperInfoViewModel built in Initialize.
        /// </summary>
        private readonly IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> _getDetails4Developer;
        /// <summary>
        /// Only passed on to the GearedDetailsControllerStrategy built in Initialize.
        /// </summary>
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Fixed at construction and read once, when Initialize builds the strategy.
        /// SetMotorToShowDetails uses its own parameter instead.
        /// </summary>
        private readonly bool _useSelectedBaseTypeFromPersistence  = default;
        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
        /// <summary>
        /// Text id chosen in SetVisibilityFlags: a motor-converter system label when the converter
        /// is integrated, and plain motor suitability otherwise.
        /// </summary>
        private string _motorSuitabilityGroupTextId;
        /// <summary>
        /// Text id for the gearbox toggle button. It starts as ID_Show_Details in Initialize and
        /// flips with each ShowHideGearBoxDetailsCommand execution.
        /// </summary>
        private string _gearBoxSuitabilityDetailsButton;
        private bool _isGearBoxSuitabilityDetailsButtonVisible;
        /// <summary>
        /// Expansion state of the gearbox section, passed to the gearbox factory methods as their
        /// detail switch.
        /// </summary>
        private bool _showGearBoxDetails;

        /// <summary>
        /// Passed to the ramp-up view model and to every GearedMotorDetailFactory this class
        /// creates.
        /// </summary>
        private IFeatureToggleState FeatureToggleState { get; }

        /// <summary>
        /// Shared between this class, which sets the motor input data on it, and the
        /// RampUpViewModel built in the constructor.
        /// </summary>
        private readonly IRampUpController _rampUpController;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        /// <summary>
        /// Created in the constructor, unlike the strategy, so it exists before Initialize.
        /// Initialize and Deinitialize bracket its active lifetime.
        /// </summary>
        private RampUpViewModel _rampUpViewModel;

        /// <summary>
        /// Only stores dependencies and creates the ramp-up view model. DetailsControllerStrategy
        /// and ControllerStateMachine stay unset until Initialize, so every member that reads them
        /// must run after it. isConfig goes both to the base constructor and to _isConfig.
        /// </summary>
        public GearedDetailsViewModel(
            ISizerPluginPopUpService popupService,
            IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails,
            IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IFeatureToggleState featureToggleState,
            IAxis axis,
            IChangeObserver changeObserver,
            bool useSelectedBaseTypeFromPersistence,
            bool considerOptions,
            bool showMechanicalBrakeSuitabilityByView,
            ISizerGlobalization globalization,
            bool isConfig,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            IRampUpController rampUpController,
            ISizerLogger logger,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(popupService, globalization, logger, considerOptions, showMechanicalBrakeSuitabilityByView, isConfig)
        {
            _getGearedMotorDetails = getGearedMotorDetails;
            _getDetails4Developer = getDetails4DeveloperService;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _axis = axis;
            _changeObserver = changeObserver;
            _useSelectedBaseTypeFromPersistence = useSelectedBaseTypeFromPersistence;
            _isConfig = isConfig;
            _configResultsProviderFactory = configResultsProviderFactory;
            _loadDataProviderFactory = loadDataProviderFactory;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
            _rampUpController = rampUpController;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            FeatureToggleState = featureToggleState;
            // Built in the details-view context; its own Initialize call waits until this class's
            // Initialize.
            _rampUpViewModel = new RampUpViewModel(RampUpViewModel.Context.InDetailsView, popupService, _rampUpController, globalization: globalization, FeatureToggleState);
        }

        /// <summary>
        /// Copied from DetailsControllerStrategy.ShowHydraInfo on each UpdateContent.
        /// </summary>
        private bool _showHydraInfo;
        public bool ShowHydraInfo
        {
            get => _showHydraInfo;
            set
            {
                SetProperty(ref _showHydraInfo, value);
            }
        }

        /// <summary>
        /// True when the result carries integrated motor or converter data; set in
        /// SetDetailsGroupVisibility.
        /// </summary>
        private bool _showIntegratedComponentsGroup;
        public bool ShowIntegratedComponentsGroup
        {
            get => _showIntegratedComponentsGroup;
            set
            {
                SetProperty(ref _showIntegratedComponentsGroup, value);
            }
        }

        /// <summary>
        /// True when the result carries motor regenerative powers; set in
        /// SetRegenerativePowersVisibility.
        /// </summary>
        private bool _showRegenerativePowersGroup;
        public bool ShowRegenerativePowersGroup
        {
            get => _showRegenerativePowersGroup;
            set
            {
                SetProperty(ref _showRegenerativePowersGroup, value);
            }
        }

        public string GearBoxSuitabilityDetailsButton
        {
            get => _gearBoxSuitabilityDetailsButton;
            set
            {
                SetProperty(ref _gearBoxSuitabilityDetailsButton, value);
            }
        }

        /// <summary>
        /// Set to false through the field in Initialize, then to true on every SetVisibilityFlags
        /// call.
        /// </summary>
        public bool IsGearBoxSuitabilityDetailsButtonVisible
        {
            get => _isGearBoxSuitabilityDetailsButtonVisible;
            set
            {
                SetProperty(ref _isGearBoxSuitabilityDetailsButtonVisible, value);
            }
        }

        public DelegateCommand ShowHideMotorGearboxCombinationDetailsCommand { get; private set; }
        /// <summary>
        /// Created in Initialize, and it can always execute.
        /// </summary>
        public DelegateCommand ShowHideGearBoxDetailsCommand { get; private set; }

        public bool ShowGearBoxDetails
        {
            get => _showGearBoxDetails;
            set
            {
                SetProperty(ref _showGearBoxDetails, value);
                // Recomputes ShowProductDetails after storing the new state, so collapsing the
                // section hides the product rows even when rows exist. The collection setter runs
                // the same expression, so the result does not depend on which of the two changes
                // first.
                ShowProductDetails = GearBoxProductDetailsCollection != null && GearBoxProductDetailsCollection.Any() && ShowGearBoxDetails;
            }
        }
        
        /// <summary>
        /// True only when the result has a data id whose base type is set; computed in
        /// SetVisibilityFlags.
        /// </summary>
        private bool _solutionSelected;
        public bool SolutionSelected
        {
            get => _solutionSelected;
            set
            {
                SetProperty(ref _solutionSelected, value);
            }
        }

        public bool ShowProductDetails {
            get => _showProductDetails;
            set
            {
                SetProperty(ref _showProductDetails, value);
            }
        }
        /// <summary>
        /// Combination rows follow the inherited ShowDetails switch, like SuitabilityCollection.
        /// </summary>
        public ObservableCollection<SuitabilityDetailModel> MotorGearboxCombinationSuitabilityCollection
        {
            get =>  _motorGearboxCombinationSuitabilityCollection; 
            set
            {
                 SetProperty(ref _motorGearboxCombinationSuitabilityCollection, value);
            }
        }
        public ObservableCollection<SuitabilityDetailModel> GearBoxSuitabilityCollection
        {
            get => _gearBoxSuitabilityCollection;
            set
            {
                SetProperty(ref _gearBoxSuitabilityCollection, value);
            }
        }
        public ObservableCollection<SuitabilityDetailModel> GearBoxProductDetailsCollection
        {
            get => _gearBoxProductDetailsCollection;
            set
            {
                SetProperty(ref _gearBoxProductDetailsCollection, value);
                // Example: assigning a collection with three rows while ShowGearBoxDetails is
                // false leaves ShowProductDetails false. A later toggle to true flips it without
                // rebuilding the collection.
                ShowProductDetails = GearBoxProductDetailsCollection != null && GearBoxProductDetailsCollection.Any() && ShowGearBoxDetails;
            }
        }
        public ObservableCollection<SuitabilityDetailModel> IntegratedMotorCollection
        {
            get =>  _integratedMotorCollection; 
            set
            {
                 SetProperty(ref _integratedMotorCollection, value);
            }
        }
        public ObservableCollection<SuitabilityDetailModel> IntegratedConverterCollection
        {
            get =>  _integratedConverterCollection; 
            set
            {
                 SetProperty(ref _integratedConverterCollection, value);
            }
        }
        public ObservableCollection<SuitabilityDetailModel> RegenerativePowerCollection
        {
            get => _regenerativePowerCollection;
            set
            {
                SetProperty(ref _regenerativePowerCollection, value);
            }
        }
        /// <summary>
        /// Read from the factory on each UpdateContent. Its visibility follows the developer button
        /// through MinConstFreqIsVisible.
        /// </summary>
        public DetailModel MinConstantFrequency
        {
            get => _minConstantFrequency;
            set
            {
                 SetProperty(ref _minConstantFrequency, value);
            }
        }
        /// <summary>
        /// Holds a text id, not translated text.
        /// </summary>
        public string MotorSuitabilityGroupTextId
        {
            get => _motorSuitabilityGroupTextId;
            set
            {
                SetProperty(ref _motorSuitabilityGroupTextId, value);
            }
        }

        /// <summary>
        /// Assigned in Initialize as a DelegateCommand; the casts that raise CanExecuteChanged rely
        /// on that.
        /// </summary>
        public ICommand ShowDeveloperInfoCommand { get; set; }

        public bool DevInfoButtonIsVisible
        {
            get => _devInfoButtonIsVisible;
            set
            {
                SetProperty(ref _devInfoButtonIsVisible, value);
            }
        }
        public bool MinConstFreqIsVisible
        {
            get => _minConstFreqIsVisible;
            set
            {
                SetProperty(ref _minConstFreqIsVisible, value);
            }
        }

        public RampUpViewModel RampUpViewModel
        {
            get => _rampUpViewModel;
            set
            {
                SetProperty(ref _rampUpViewModel, value);
            }
        }

        /// <summary>
        /// Order matters here. The strategy must exist before the state machine that wraps it.
        /// ShowDeveloperInfoCommand must be created before HandleDeveloperInfoButton casts it. The
        /// brake flags at the end read DimSpecs only after ControllerStateMachine.Initialize has
        /// run.
        /// </summary>
        public override void Initialize()
        {
            // connect the the control state machine with the controller strategy
            DetailsControllerStrategy = new GearedDetailsControllerStrategy(_axis, _changeObserver, _useSelectedBaseTypeFromPersistence, ConsiderOptions,
                _getDefaultFactorsForSimpleSelection, _configResultsProviderFactory,
                _loadDataProviderFactory, _mechanicalSystemDataFactory, _auxiliaryInterfacesFactory);
            // Subscribed before the state machine is created and initialized, so any events raised
            // during ControllerStateMachine.Initialize reach the handlers.
            DetailsControllerStrategy.ResultChanged += OnResultChanged;
            DetailsControllerStrategy.StateChanged += OnStateChanged;
            ControllerStateMachine =
                new ControllerStateMachine<IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>,
                 GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>(_getGearedMotorDetails, DetailsControllerStrategy, Logger);
 
            // Initialize the view and so forth
            IsPending = false;
            // Written through the backing fields, so these initial values raise no property-change
            // notification.
            _errorOccurred = false;
            _motorSuitabilityDetailsButton = "ID_Show_Details";
            _gearBoxSuitabilityDetailsButton = "ID_Show_Details";
            _mechanicalBrakeShowDetailsButtonText = "ID_Show_Details";
            _isGearBoxSuitabilityDetailsButtonVisible = false;
            
            // Must exist before UpdateCurves reads its two chart view models.
            MotorChartsViewModel = new MotorChartsViewModel(ConsiderOptions, false);
            MotorChartsViewModel.Initialize();

            _rampUpViewModel.Initialize();
            // Created once per Initialize. It receives the motor data id in SetMotorToShowDetails
            // and is initialized only when its popup opens.
            _developerInfoViewModel = new DeveloperInfoViewModel(_getDetails4Developer, _axis, _auxiliaryInterfacesFactory.ConverterDataProviderFactory, _auxiliaryInterfacesFactory.AxisDataForMotorFactory);
            ShowDeveloperInfoCommand = new DelegateCommand(OnShowDeveloperInfoCommandExecute, OnShowDeveloperInfoCommandCanExecute);

            ShowHideMotorDetailsCommand = new DelegateCommand(OnShowHideMotorDetailCommandExecute, OnShowHideMotorDetailCommandCanExecute);
            ShowHideGearBoxDetailsCommand = new DelegateCommand(OnShowHideGearBoxDetailCommandExecute, OnShowHideGearBoxDetailCommandCanExecute);
            ShowHideMechanicalBrakeDetailsCommand = new DelegateCommand(OnShowHideMechanicalBrakeDetailCommandExecute, OnShowHideMechanicalBrakeDetailCommandCanExecute);
            HandleDeveloperInfoButton();

            ControllerStateMachine.Initialize();
            // These are the same three derivations as in UpdateContent; here they seed the flags
            // before the first content update. A null BrakeRequired falls back to the enum's
            // default value before the comparison.
            _showMechanicalBrakeSuitabilityWithEmergecy = DetailsControllerStrategy.DimSpecs.MotorDimSpecs.BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;
            _showMechanicalBrakeSuitabilityWithoutMechanics = !DetailsControllerStrategy.IsMechanicsSpecifiedForMechanicalBrake;
            // The brake show-details button is offered only when mechanics are specified for the
            // brake.
            _showMechanicalBrakeShowDetailsButton = !_showMechanicalBrakeSuitabilityWithoutMechanics;
        }

        /// <summary>
        /// Reverses Initialize, detaching the handlers first so the state machine's teardown no
        /// longer reaches them. MotorChartsViewModel is set to null, so Initialize must run again
        /// before UpdateContent or UpdateCurves.
        /// </summary>
        public override void Deinitialize()
        {
            DetailsControllerStrategy.ResultChanged -= OnResultChanged;
            DetailsControllerStrategy.StateChanged -= OnStateChanged;
            MotorChartsViewModel?.Deinitialize();
            MotorChartsViewModel = null;
            _rampUpViewModel.Deinitialize();
            ControllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Rebuilds everything from one factory snapshot of the strategy's current state. Each
        /// collection is replaced rather than edited, so bindings see a new instance on every
        /// update.
        /// </summary>
        protected override void UpdateContent()
        {
            // IsConfig follows the strategy's ConsiderOptions on every update and later selects
            // which inertia tooltip text is used.
            IsConfig = this.DetailsControllerStrategy.ConsiderOptions;

            var detailFactory = new GearedMotorDetailFactory(IsPending, _errorOccurred, DetailsControllerStrategy.Result,
                                                                DetailsControllerStrategy.AmbientConditions, DetailsControllerStrategy.DimSpecs,
                                                                DetailsControllerStrategy.IsPlanetaryGearbox, DetailsControllerStrategy.MotorSolution,
                                                                DetailsControllerStrategy.IsConverterIntegrated, this.Globalization, FeatureToggleState);
            // The inherited ShowDetails governs the combination and motor rows, while
            // _showGearBoxDetails governs the gearbox rows.
            MotorGearboxCombinationSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMotorGearboxCombinationSuitability(ShowDetails));
            SuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetSuitabilityData(ShowDetails));
            GearBoxSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetGearBoxSuitabilityData(_showGearBoxDetails));
            // Product details are replaced only when the helper's condition holds; otherwise the
            // previous collection stays.
            FillGearBoxProductDetailsCollection(detailFactory);
            IntegratedMotorCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetIntegratedMotorData());
            IntegratedConverterCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetIntegratedConverterData());
            RegenerativePowerCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetRegenerativePowersData());

            // The brake flags are derived again because DimSpecs is read fresh from the strategy
            // on each update.
            _showMechanicalBrakeSuitabilityWithEmergecy = DetailsControllerStrategy.DimSpecs.MotorDimSpecs.BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;
            _showMechanicalBrakeSuitabilityWithoutMechanics = !DetailsControllerStrategy.IsMechanicsSpecifiedForMechanicalBrake;

            ShowMechanicalBrakeShowDetailsButton = !_showMechanicalBrakeSuitabilityWithoutMechanics;
            // Three cases. Without mechanics, only the catalog header shows. With mechanics and
            // expanded details, both headers show. With mechanics and collapsed details, neither
            // shows; for example, mechanics specified with ShowMechanicalBrakeDetails false gives
            // false and false.
            if (_showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                ShowMechanicalBrakeDetailsGroupHeader = false;
                ShowMechanicalBrakeCatalogDataGroupHeader = true;
            }
            else if (ShowMechanicalBrakeDetails)
            {
                ShowMechanicalBrakeDetailsGroupHeader = true;
                ShowMechanicalBrakeCatalogDataGroupHeader = true;
            }
            else
            {
                ShowMechanicalBrakeDetailsGroupHeader = false;
                ShowMechanicalBrakeCatalogDataGroupHeader = false;
            }

            MechanicalBrakeSuitabilityHeaderText = Globalization?.GetTranslatedText("ID_MechanicalBrakeSuitability", true) ?? string.Empty;
            MechanicalBrakeSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakeSuitabilityData(_showMechanicalBrakeSuitabilityWithoutMechanics, _showMechanicalBrakeSuitabilityWithEmergecy));
            
            // Built with the header value chosen above. When mechanics are specified, that header
            // is then replaced by whether any built row has ShowDetails set.
            MechanicalBrakingDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakingDetailsData(_showMechanicalBrakeSuitabilityWithoutMechanics, ShowMechanicalBrakeDetailsGroupHeader, _showMechanicalBrakeSuitabilityWithEmergecy, GetCriticalMovementText()));
            MechanicalBrakeProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakeProductDetailsData(ShowMechanicalBrakeCatalogDataGroupHeader));
            if (!_showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                ShowMechanicalBrakeDetailsGroupHeader = MechanicalBrakingDetailsCollection.Any(x => x.ShowDetails);
            }
            MotorOperationPointsCollection = new ObservableCollection<DetailModel>(detailFactory.GetOperationsPointsMotorShaft());
            // The null-conditional chain passes null to GetElectricalData when any link from the
            // result down to the motor currents is missing.
            ElectricalDataCollection = new ObservableCollection<DetailModel>(detailFactory.GetElectricalData(DetailsControllerStrategy?.Result?.GearedMotorData?.MotorCompleteDimensioningData?.MotorCurrents));
            InertiaDataCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetInertiaData());
            
            // The tooltip text id depends on IsConfig as set at the top of this method.
            InertiaToolTip = IsConfig ? Globalization?.GetTranslatedText("ID_DetailsView_Inertia_ToolTip_Actual", true) : Globalization?.GetTranslatedText("ID_DetalisView_Inertia_ToolTip_Basic", true);
            OperatingFrequency = detailFactory.GetOperatingFrequency();
            FieldWeakeningFactor = detailFactory.GetFieldWeakeningFactor();
            MinConstantFrequency = detailFactory.GetMinConstantFrequency();
            ShowHydraInfo = DetailsControllerStrategy.ShowHydraInfo;
            // Curves are refreshed before the visibility flags are set; UpdateCurves returns early
            // when there is no result.
            UpdateCurves();

            SetVisibilityFlags();
            // CanExecute depends on Result.OrderNumber, so it is re-queried after each update, but
            // only while the button is visible.
            if (DevInfoButtonIsVisible)
            {
                ((DelegateCommand)ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The condition uses the gearbox output-shaft utilization whenever
        /// GearBoxDimensioningResults is present. Only when that chain yields null (no result, no
        /// geared data or no gearbox results) does ?? fall back to checking for planetary gearbox
        /// results. Example: gearbox results present with MechanicalUtilizationOutputShaft unset
        /// gives false, even if planetary results exist.
        /// </summary>
        private void FillGearBoxProductDetailsCollection(IGearedDetailFactory detailFactory)
        {
            if (DetailsControllerStrategy.Result?.GearedMotorData?.GearBoxDimensioningResults?.MechanicalUtilizationOutputShaft.HasValue ??
                DetailsControllerStrategy.Result?.GearedMotorData?.PlanetaryGearboxResults != null)
            {
                GearBoxProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetGearBoxProductDetailsData(_showGearBoxDetails));
            }
        }

        /// <summary>
        /// SolutionSelected and ShowMotorNotAvailableInDatabase come first because the next two
        /// flags derive from them. Example: with no result, SolutionSelected is false (null ==
        /// false is false) and not-available is false, so ShowNoMotorSelected is true and
        /// ShowSolution false. A result with a base type but ProductAvailableInDatabase false gives
        /// not-available true and ShowSolution false.
        /// </summary>
        protected override  void SetVisibilityFlags()
        {
            SolutionSelected = DetailsControllerStrategy.Result?.DataId?.IsBaseTypeDataIdNullOrEmpty() == false;
            ShowMotorNotAvailableInDatabase = DetailsControllerStrategy.Result?.ProductAvailableInDatabase == false;
            ShowNoMotorSelected = !SolutionSelected && !ShowMotorNotAvailableInDatabase;
            ShowSolution = !ShowMotorNotAvailableInDatabase && !ShowNoMotorSelected;
            
            SetMechanicalBrakeSuitabilityVisibility();

            SetDetailsGroupVisibility();
            SetRegenerativePowersVisibility();

            IsGearBoxSuitabilityDetailsButtonVisible = true;
            MotorSuitabilityGroupTextId = DetailsControllerStrategy.IsConverterIntegrated ? "Sizer_ID_MotorConverterSystem" : "ID_MotorSuitability";
            // Minimum constant frequency visibility is tied to the developer button, not to the
            // result.
            MinConstFreqIsVisible = _devInfoButtonIsVisible;
            if (DevInfoButtonIsVisible)
            {
                ((DelegateCommand)ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }
        }

        private void SetDetailsGroupVisibility()
        {
            // Either integrated motor data or converter data is enough. A null strategy, result or
            // components data leaves the group hidden.
            ShowIntegratedComponentsGroup = DetailsControllerStrategy?.Result?.IntegratedComponentsData?.MotorData!= null || DetailsControllerStrategy?.Result?.IntegratedComponentsData?.ConverterData != null;
        }

        private void SetRegenerativePowersVisibility()
        {
            ShowRegenerativePowersGroup = DetailsControllerStrategy?.Result?.MotorRegenerativePowers != null;
        }

        /// <summary>
        /// Each creator receives the chart's current curves along with the result. The two creators
        /// differ only in the first flag: false for the torque-over-speed chart and true for the
        /// power-over-speed chart.
        /// </summary>
        private void UpdateCurves()
        {
            var geared = DetailsControllerStrategy.Result;
            if (geared == null)
            {
                return;
            }
            //update curves in MotorChartsViewModel
            var currentSpeedCurves = MotorChartsViewModel.TorqueOverSpeedCurvesChartViewModel.SpeedCurves.ToList();
            var newSpeedCurves = new MotorSpeedCurveCreator(false, false).CreateSeries(geared, currentSpeedCurves);

            var currentPowerCurves = MotorChartsViewModel.PowerOverSpeedCurvesChartViewModel.SpeedCurves.ToList();
            var newPowerCurves = new MotorSpeedCurveCreator(true, false).CreateSeries(geared, currentPowerCurves);

            // Null when the geared data or its complete dimensioning data is missing; passed on as
            // is.
            var timeCurveInfo = geared.GearedMotorData?.MotorCompleteDimensioningData?.TimeCurveInfos;

            MotorChartsViewModel.UpdateCurves(newSpeedCurves, newPowerCurves, timeCurveInfo);
        }
        
        /// <summary>
        /// The base-class field takes considerOptions before the strategy is told about the motor.
        /// With a null motor, the strategy gets null ids, and the ramp-up input falls back to empty
        /// strings, a false delta flag and -1 as the converter series id.
        /// </summary>
        public override void SetMotorToShowDetails(Desktop.Motor.UI.Frontend.Common.Models.Factory.Product.UIBaseTypeModel motor, bool useSelectedBaseTypeFromPersistence, bool considerOptions)
        {
            _showMechanicalBrakeSuitabilityByView = considerOptions;
            DetailsControllerStrategy.SetMotorDataIdToShowDetails(motor?.UiMotorProductId.DataId, motor?.UiMotorProductId.DimensionedWithFrequencyConverter?.SeriesId, useSelectedBaseTypeFromPersistence, considerOptions);

            // Kept in step with the strategy, so the developer popup works on the same motor data
            // id.
            _developerInfoViewModel.DataId = motor?.UiMotorProductId.DataId;

            // The delta flag is true only for a non-null motor whose DataId has MotorConnection
            // equal to Delta.
            _rampUpController.SetMotorInputData(new RampUpMotorInputData(useSelectedBaseTypeFromPersistence,
                                                motor?.UiMotorProductId.DataId.GetBaseTypeOrderNumber() ?? string.Empty, motor?.UiMotorProductId.DataId.GetBaseTypeShortOptions() ?? string.Empty,
                                                motor?.UiMotorProductId.DataId.GearboxFullOrderNo ?? string.Empty, motor?.UiMotorProductId.DataId.AdapterFullOrderNo ?? string.Empty,
                                                motor != null ? motor.UiMotorProductId.DataId.MotorConnection == Connection.Delta : false, motor?.UiMotorProductId.DimensionedWithFrequencyConverter?.SeriesId ?? -1));
        }

        /// <summary>
        /// Hides the button by default and shows it only when the environment variable parses as
        /// the integer 1. Any other number, non-numeric text or a missing variable leaves it
        /// hidden. This must run after ShowDeveloperInfoCommand is assigned, because of the cast
        /// below.
        /// </summary>
        private void HandleDeveloperInfoButton()
        {
            DevInfoButtonIsVisible = false;
            if (int.TryParse(Environment.GetEnvironmentVariable("SZ4TST_showDeveleoperInfos.rotaryMotor"), out var schlagMich) && schlagMich == 1)
            {
                DevInfoButtonIsVisible = true;
                ((DelegateCommand)ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Enabled only when the current result has a non-empty order number, so it stays disabled
        /// before any result arrives.
        /// </summary>
        private bool OnShowDeveloperInfoCommandCanExecute()
        {
            if (!string.IsNullOrEmpty(DetailsControllerStrategy.Result?.OrderNumber))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The developer view model is initialized before each ShowModal call and deinitialized
        /// right after it returns. With no popup service, both calls still run and nothing is
        /// shown.
        /// </summary>
        private void OnShowDeveloperInfoCommandExecute()
        {
            _developerInfoViewModel.Initialize();
            SizerPopupDefinition popupDefinition = new SizerPopupDefinition
            {
                Content = _developerInfoViewModel,
                TitleTextId = "Motor - Developer Infos",
                OkCommand = _developerInfoViewModel.OkCommand,
                CancelCommand = _developerInfoViewModel.CancelCommand,
                Buttons = SizerPopupFooterButtons.Ok,
                Size = SizerPopUpSize.Large,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                CloseCommand = _developerInfoViewModel.CancelCommand,
            };
            PopupService?.ShowModal(popupDefinition);
            _developerInfoViewModel.Deinitialize();
        }

        /// <summary>
        /// Always executable, so the gearbox toggle is never disabled.
        /// </summary>
        private bool OnShowHideGearBoxDetailCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Toggles the gearbox section and rebuilds only the gearbox suitability and product rows;
        /// other collections keep their contents until the next UpdateContent. The
        /// ShowGearBoxDetails setter already updates ShowProductDetails before the collections are
        /// replaced.
        /// </summary>
        private void OnShowHideGearBoxDetailCommandExecute()
        {
            ShowGearBoxDetails = !ShowGearBoxDetails;
            GearBoxSuitabilityDetailsButton = ShowGearBoxDetails ? "ID_Hide_Details" : "ID_Show_Details";

            var detailFactory = new GearedMotorDetailFactory(IsPending, _errorOccurred, DetailsControllerStrategy.Result,
                                                                DetailsControllerStrategy.AmbientConditions, DetailsControllerStrategy.DimSpecs,
                                                                DetailsControllerStrategy.IsPlanetaryGearbox, DetailsControllerStrategy.MotorSolution,
                                                                DetailsControllerStrategy.IsConverterIntegrated, this.Globalization, FeatureToggleState);
            GearBoxSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetGearBoxSuitabilityData(_showGearBoxDetails));
            FillGearBoxProductDetailsCollection(detailFactory);
        }

        /// <summary>
        /// Unlike the gearbox toggle, this goes through CreateMotorDetailFactory; the cast holds
        /// because the override below returns a GearedMotorDetailFactory.
        /// DetermineMechanicalBrakeVisibility runs before the collections are built, so any flags
        /// it sets are used by them.
        /// </summary>
        protected override void OnShowHideMechanicalBrakeDetailCommandExecute()
        {
            ShowMechanicalBrakeDetails = !ShowMechanicalBrakeDetails;
            MechanicalBrakeSuitabilityDetailsButtonText = ShowMechanicalBrakeDetails ? "ID_Hide_Details" : "ID_Show_Details";

            DetermineMechanicalBrakeVisibility();

            var detailFactory = (GearedMotorDetailFactory)CreateMotorDetailFactory();
            MechanicalBrakeSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakeSuitabilityData(_showMechanicalBrakeSuitabilityWithoutMechanics, _showMechanicalBrakeSuitabilityWithEmergecy));
            
            MechanicalBrakingDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakingDetailsData(_showMechanicalBrakeSuitabilityWithoutMechanics, ShowMechanicalBrakeDetailsGroupHeader, _showMechanicalBrakeSuitabilityWithEmergecy, GetCriticalMovementText()));
            MechanicalBrakeProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakeProductDetailsData(ShowMechanicalBrakeCatalogDataGroupHeader));
            if (!_showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                // Applies the same post-build header correction as UpdateContent, and only when
                // mechanics are specified.
                ShowMechanicalBrakeDetailsGroupHeader = MechanicalBrakingDetailsCollection.Any(x => x.ShowDetails);
            }
        }

        /// <summary>
        /// Uses the same text id as UpdateContent and falls back to an empty string when
        /// Globalization is null.
        /// </summary>
        protected override void DetermineMechBrakeSuitabilityHeader()
        {
            MechanicalBrakeSuitabilityHeaderText = Globalization?.GetTranslatedText("ID_MechanicalBrakeSuitability", true) ?? string.Empty;
        }

        /// <summary>
        /// Takes the same arguments as the factories built inline in UpdateContent and the gearbox
        /// toggle. It reads the strategy's state at call time, so Initialize must have run.
        /// </summary>
        protected override Desktop.Motor.UI.Frontend.Common.Models.DetailFactory CreateMotorDetailFactory()
        {
            return new GearedMotorDetailFactory(IsPending, _errorOccurred, DetailsControllerStrategy.Result,
                DetailsControllerStrategy.AmbientConditions, DetailsControllerStrategy.DimSpecs,
                DetailsControllerStrategy.IsPlanetaryGearbox, DetailsControllerStrategy.MotorSolution,
                DetailsControllerStrategy.IsConverterIntegrated, Globalization, FeatureToggleState);
        }
    }
}
