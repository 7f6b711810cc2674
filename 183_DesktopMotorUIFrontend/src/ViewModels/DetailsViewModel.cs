/*
 * Turns the motor-details service result for the selected motor into bindable collections, text
 * ids and visibility flags for a details view, plus charts and a ramp-up panel. Initialize builds
 * a DetailsControllerStrategy and a ControllerStateMachine around the motor-details service, and
 * subscribes to the strategy's ResultChanged and StateChanged events. Each event ends in
 * UpdateContent, which builds a RotaryMotorDetailFactory from the strategy's current data and
 * replaces every collection. UpdateContent then redraws the curves and recomputes the visibility
 * flags. SetMotorToShowDetails feeds a new motor into the strategy, the developer-info view model
 * and the ramp-up controller. Deinitialize unsubscribes and releases the child view models, so
 * Initialize must run again before the instance is reused.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.Observer;
using Cyravex.Base.Ui.Controls;
using Desktop.Motor.UI.Backend;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.RampUp;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Printing;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using SizerPluginPopUpService = Desktop.Common.UI.Controls.SizerPluginPopUpService;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    public class DetailsViewModel : BindableBase, IViewModel
    {
        #region Fields

        /// <summary>
        /// True while the details service is running or pending; UpdateContent and OnResultChanged
        /// do nothing while it is set, so the collections keep their previous content until the
        /// state settles.
        /// </summary>
        private bool _isPending;

        /// <summary>
        /// Set only by OnStateChanged when the service reports a failure, and passed to every
        /// RotaryMotorDetailFactory this class creates.
        /// </summary>
        private bool _errorOccurred;

        private bool _showNoMotorSelected;

        private bool _showMotorNotAvailableInDatabase;

        private bool _showSolution;

        /// <summary>
        /// Created in Initialize from the motor-details service and the strategy below, and shut
        /// down in Deinitialize; it is null before the first Initialize.
        /// </summary>
        private ControllerStateMachine<IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult>, GetMotorDetailsInput, GetMotorDetailsResult> _controllerStateMachine;

        /// <summary>
        /// Holds the current result, specifications and solution that every factory in this class
        /// reads; it is created anew on each Initialize.
        /// </summary>
        private DetailsControllerStrategy _detailsControllerStrategy;

        private ObservableCollection<SuitabilityDetailModel> _suitabilityCollection;

        private ObservableCollection<SuitabilityDetailModel> _mechanicalBrakeSuitabilityCollection;

        private ObservableCollection<SuitabilityDetailModel> _mechanicalBrakingDetailsCollection;

        private ObservableCollection<SuitabilityDetailModel> _mechanicalBrakeProductDetailsCollection;

        private ObservableCollection<DetailModel> _motorOperationPointsCollection;

        private ObservableCollection<DetailModel> _electricalDataCollection;

        private ObservableCollection<SuitabilityDetailModel> _integratedMotorCollection;

        private ObservableCollection<SuitabilityDetailModel> _integratedConverterCollection;

        private ObservableCollection<SuitabilityDetailModel> _inertiaDataCollection;

        private ObservableCollection<SuitabilityDetailModel> _regenerativePowerCollection;

        private DetailModel _operatingFrequency;

        private DetailModel _fieldWeakeningFactor;

        private bool _devInfoButtonIsVisible;

        private DeveloperInfoViewModel _developerInfoViewModel;

        private readonly SizerPluginPopUpService.ISizerPluginPopUpService _popupService;

        private readonly IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> _getMotorDetails;

        private readonly IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> _getDetails4Developer;

        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;

        private readonly IReadOnlyAxis _readOnlyAxis;

        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Only forwarded to the strategy's constructor in Initialize.
        /// </summary>
        private readonly bool _useDataIdFromAdapter;

        /// <summary>
        /// Starts with the constructor value and is overwritten by SetMotorToShowDetails. The
        /// strategy receives the value current at Initialize time, and later values through
        /// SetMotorToShowDetails.
        /// </summary>
        private bool _considerOptions;

        private readonly ISizerGlobalization _globalization;

        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;

        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;

        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;

        private readonly IRampUpController _rampUpController;

        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        private readonly IFeatureToggleState _featureToggleState;

        private string _motorSuitabilityGroupTextId;

        private string _motorSuitabilityDetailsButton;

        private bool _isConfig;

        private string _inertiaToolTip;

        private bool _showDetails;

        private bool _showIntegratedComponentsGroup;

        private bool _showRegenerativePowersGroup;

        private RampUpViewModel _rampUpViewModel;

        /// <summary>
        /// True when the strategy reports that no mechanics are specified for the mechanical brake;
        /// it then hides the brake show-details button and forces the catalog data header on.
        /// </summary>
        private bool _showMechanicalBrakeSuitabilityWithoutMechanics;

        /// <summary>
        /// True only when the dimensioning specifications require a brake, with a missing value
        /// read as the enum default.
        /// </summary>
        private bool _showMechanicalBrakeSuitabilityWithEmergecy;

        /// <summary>
        /// Starts with the constructor value, but SetMotorToShowDetails overwrites it with its
        /// considerOptions argument. Together with _considerOptions it decides whether the
        /// mechanical brake group may be shown at all.
        /// </summary>
        private bool _showMechanicalBrakeSuitabilityByView;

        private bool _showMechanicalBrakeSuitabilityGroup;

        private string _mechanicalBrakeSuitabilityHeaderText;

        private bool _showMechanicalBrakeDetailsGroupHeader;

        private bool _showMechanicalBrakeCatalogDataGroupHeader;

        private bool _showMechanicalBrakeDetails;

        private bool _showMechanicalBrakeShowDetailsButton;

        /// <summary>
        /// Holds a text id, not display text; it toggles between "ID_Show_Details" and
        /// "ID_Hide_Details".
        /// </summary>
        private string _mechanicalBrakeShowDetailsButtonText;

        #endregion
        #region Constructor

        /// <summary>
        /// Only stores its arguments and creates the ramp-up view model; no service is called and
        /// no event is subscribed until Initialize.
        /// </summary>
        public DetailsViewModel(SizerPluginPopUpService.ISizerPluginPopUpService popupService, IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails, IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService, IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection, IReadOnlyAxis readOnlyAxis, IChangeObserver changeObserver, bool useDataIdFromAdapter, bool considerOptions, bool showMechanicalBrakeSuitabilityByView, ISizerGlobalization globalization, bool isConfig, IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IMechanicalSystemDataFactory mechanicalSystemDataFactory, IRampUpController rampUpController, IFeatureToggleState featureToggleState, ISizerLogger logger, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        {
            _popupService = popupService;
            _getMotorDetails = getMotorDetails;
            _getDetails4Developer = getDetails4DeveloperService;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _readOnlyAxis = readOnlyAxis;
            _changeObserver = changeObserver;
            _useDataIdFromAdapter = useDataIdFromAdapter;
            _considerOptions = considerOptions;
            _showMechanicalBrakeSuitabilityByView = showMechanicalBrakeSuitabilityByView;
            _globalization = globalization;
            _isConfig = isConfig;
            _configResultsProviderFactory = configResultsProviderFactory;
            _loadDataProviderFactory = loadDataProviderFactory;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
            _rampUpController = rampUpController;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _featureToggleState = featureToggleState;
            Logger = logger;

            // The ramp-up view model is created here and initialized later in Initialize, which
            // re-creates it after a Deinitialize. It shows the motor details context.
            _rampUpViewModel = new RampUpViewModel(RampUpViewModel.Context.InDetailsView, _popupService, _rampUpController, _globalization, featureToggleState);
        }

        #endregion
        #region Properties

        private ISizerLogger Logger { get; }

        /// <summary>
        /// Created in Initialize and set to null in Deinitialize; UpdateCurves reads its chart view
        /// models and needs a non-null instance.
        /// </summary>
        public MotorChartsViewModel MotorChartsViewModel { get; private set; }

        /// <summary>
        /// Holds a text id for the motor suitability button, switched by the show/hide motor
        /// details command.
        /// </summary>
        public string MotorSuitabilityDetailsButton
        {
            get => _motorSuitabilityDetailsButton; set => SetProperty(ref _motorSuitabilityDetailsButton, value);
        }

        public DelegateCommand ShowHideMotorDetailsCommand { get; private set; }

        public DelegateCommand ShowHideMechanicalBrakeDetailsCommand { get; private set; }

        public RampUpViewModel RampUpViewModel { get => _rampUpViewModel; set => SetProperty(ref _rampUpViewModel, value); }

        public bool IsPending { get => _isPending; set => SetProperty(ref _isPending, value); }

        public bool ShowDetails { get => _showDetails; set => SetProperty(ref _showDetails, value); }

        public bool ShowNoMotorSelected { get => _showNoMotorSelected; set => SetProperty(ref _showNoMotorSelected, value); }

        /// <summary>
        /// Mirrors the strategy's ConsiderOptions after each UpdateContent, and selects which
        /// inertia tooltip text is used.
        /// </summary>
        public bool IsConfig { get => _isConfig; set => SetProperty(ref _isConfig, value); }

        public string InertiaToolTip { get=> _inertiaToolTip; set => SetProperty(ref _inertiaToolTip, value); }

        public bool ShowMotorNotAvailableInDatabase { get => _showMotorNotAvailableInDatabase; set => SetProperty(ref _showMotorNotAvailableInDatabase, value); }

        public bool ShowSolution { get => _showSolution; set => SetProperty(ref _showSolution, value); }
        public bool ShowMechanicalBrakeSuitabilityGroup { get => _showMechanicalBrakeSuitabilityGroup; set => SetProperty(ref _showMechanicalBrakeSuitabilityGroup, value); }

        public bool ShowIntegratedComponentsGroup { get => _showIntegratedComponentsGroup; set => SetProperty(ref _showIntegratedComponentsGroup, value); }

        public bool ShowRegenerativePowersGroup { get => _showRegenerativePowersGroup; set => SetProperty(ref _showRegenerativePowersGroup, value); }

        public bool ShowMechanicalBrakeDetailsGroupHeader { get => _showMechanicalBrakeDetailsGroupHeader; set => SetProperty(ref _showMechanicalBrakeDetailsGroupHeader, value); }

        public bool ShowMechanicalBrakeCatalogDataGroupHeader { get => _showMechanicalBrakeCatalogDataGroupHeader; set => SetProperty(ref _showMechanicalBrakeCatalogDataGroupHeader, value); }

        public bool ShowMechanicalBrakeDetails { get => _showMechanicalBrakeDetails; set => SetProperty(ref _showMechanicalBrakeDetails, value); }

        public bool ShowMechanicalBrakeShowDetailsButton { get => _showMechanicalBrakeShowDetailsButton; set => SetProperty(ref _showMechanicalBrakeShowDetailsButton, value); }
        public string MechanicalBrakeSuitabilityDetailsButtonText { get => _mechanicalBrakeShowDetailsButtonText; set => SetProperty(ref _mechanicalBrakeShowDetailsButtonText, value); }

        public string MechanicalBrakeSuitabilityHeaderText { get => _mechanicalBrakeSuitabilityHeaderText; set => SetProperty(ref _mechanicalBrakeSuitabilityHeaderText, value); }

        public ObservableCollection<SuitabilityDetailModel> SuitabilityCollection
        {
            get => _suitabilityCollection;
            set => SetProperty(ref _suitabilityCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> MechanicalBrakeSuitabilityCollection
        {
            get => _mechanicalBrakeSuitabilityCollection;
            set => SetProperty(ref _mechanicalBrakeSuitabilityCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> MechanicalBrakingDetailsCollection
        {
            get => _mechanicalBrakingDetailsCollection;
            set => SetProperty(ref _mechanicalBrakingDetailsCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> MechanicalBrakeProductDetailsCollection
        {
            get => _mechanicalBrakeProductDetailsCollection;
            set => SetProperty(ref _mechanicalBrakeProductDetailsCollection, value);
        }

        public ObservableCollection<DetailModel> MotorOperationPointsCollection
        {
            get => _motorOperationPointsCollection;
            set => SetProperty(ref _motorOperationPointsCollection, value);
        }

        public ObservableCollection<DetailModel> ElectricalDataCollection
        {
            get => _electricalDataCollection;
            set => SetProperty(ref _electricalDataCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> IntegratedMotorCollection
        {
            get => _integratedMotorCollection;
            set => SetProperty(ref _integratedMotorCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> IntegratedConverterCollection
        {
            get => _integratedConverterCollection;
            set => SetProperty(ref _integratedConverterCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> InertiaDataCollection
        {
            get => _inertiaDataCollection;
            set => SetProperty(ref _inertiaDataCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> RegenerativePowerCollection
        {
            get => _regenerativePowerCollection;
            set => SetProperty(ref _regenerativePowerCollection, value);
        }

        public DetailModel OperatingFrequency
        {
            get => _operatingFrequency;
            set => SetProperty(ref _operatingFrequency, value);
        }

        public DetailModel FieldWeakeningFactor
        {
            get => _fieldWeakeningFactor;
            set => SetProperty(ref _fieldWeakeningFactor, value);
        }

        public string MotorSuitabilityGroupTextId
        {
            get => _motorSuitabilityGroupTextId;
            set => SetProperty(ref _motorSuitabilityGroupTextId, value);
        }

        /// <summary>
        /// Declared as ICommand, but the code casts it to DelegateCommand to raise
        /// CanExecuteChanged, so it must always hold a DelegateCommand.
        /// </summary>
        public ICommand ShowDeveloperInfoCommand { get; set; }

        public bool DevInfoButtonIsVisible
        {
            get => _devInfoButtonIsVisible;
            set => SetProperty(ref _devInfoButtonIsVisible, value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must run before any other member that touches the strategy, the state machine or the
        /// commands, since all of them are created here.
        /// </summary>
        public void Initialize()
        {
            // The strategy takes the culture that is current when Initialize runs; a later change
            // of culture reaches it only through another Initialize.
            _detailsControllerStrategy = new DetailsControllerStrategy(_readOnlyAxis, _changeObserver, _useDataIdFromAdapter, _considerOptions, _getDefaultFactorsForSimpleSelection, _globalization.GetCurrentCulture(), _configResultsProviderFactory, _loadDataProviderFactory, _mechanicalSystemDataFactory, _auxiliaryInterfacesFactory);
            // The handlers are attached before the state machine is created and initialized, so
            // result and state changes raised from then on reach this view model.
            _detailsControllerStrategy.ResultChanged += OnResultChanged;
            _detailsControllerStrategy.StateChanged += OnStateChanged;
            _controllerStateMachine = new ControllerStateMachine<IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult>, GetMotorDetailsInput, GetMotorDetailsResult>(_getMotorDetails, _detailsControllerStrategy,
                Logger);

            IsPending = false;
            _errorOccurred = false;

            // These write the backing fields directly, so no change notification is raised for the
            // button texts here.
            _motorSuitabilityDetailsButton = "ID_Show_Details";
            _mechanicalBrakeShowDetailsButtonText = "ID_Show_Details";

            MotorChartsViewModel = new MotorChartsViewModel(_considerOptions, false);
            MotorChartsViewModel.Initialize();

            // After Deinitialize the field is null, so a new ramp-up view model is built; on first
            // use the one from the constructor is kept.
            if (_rampUpViewModel == null)
            {
                RampUpViewModel = new RampUpViewModel(RampUpViewModel.Context.InDetailsView, _popupService, _rampUpController, _globalization, _featureToggleState);
            }
            _rampUpViewModel.Initialize();


            _developerInfoViewModel = new DeveloperInfoViewModel(_getDetails4Developer, _readOnlyAxis, _auxiliaryInterfacesFactory.ConverterDataProviderFactory, _auxiliaryInterfacesFactory.AxisDataForMotorFactory);
            ShowDeveloperInfoCommand = new DelegateCommand(OnShowDeveloperInfoCommandExecute, OnShowDeveloperInfoCommandCanExecute);
            ShowHideMotorDetailsCommand = new DelegateCommand(OnShowHideMotorDetailCommandExecute, OnShowHideMotorDetailCommandCanExecute);
            ShowHideMechanicalBrakeDetailsCommand = new DelegateCommand(OnShowHideMechanicalBrakeDetailCommandExecute, OnShowHideMechanicalBrakeDetailCommandCanExecute);
            // Must follow the creation of ShowDeveloperInfoCommand, because it may cast that
            // command and raise its CanExecuteChanged.
            HandleDeveloperInfoButton();

            _controllerStateMachine.Initialize();

            // These brake flags are set as fields only, without notification; UpdateContent
            // recomputes them and publishes the button visibility through its property.
            _showMechanicalBrakeSuitabilityWithEmergecy = _detailsControllerStrategy.MotorDimensioningSpecifications.BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;
            _showMechanicalBrakeSuitabilityWithoutMechanics = !_detailsControllerStrategy.IsMechanicsSpecifiedForMechanicalBrake;
            _showMechanicalBrakeShowDetailsButton = !_showMechanicalBrakeSuitabilityWithoutMechanics;
        }

        /// <summary>
        /// Detaches the handlers before the children are shut down, so a late strategy event cannot
        /// update collections on a half-released view model.
        /// </summary>
        public void Deinitialize()
        {
            _detailsControllerStrategy.ResultChanged -= OnResultChanged;
            _detailsControllerStrategy.StateChanged -= OnStateChanged;

            _rampUpViewModel?.Deinitialize();
            // A later Initialize on this instance creates a new ramp-up view model.
            _rampUpViewModel = null;

            MotorChartsViewModel?.Deinitialize();
            MotorChartsViewModel = null;

            _controllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Ignored while a request is pending; the state change that ends the pending phase calls
        /// UpdateContent itself.
        /// </summary>
        private void OnResultChanged(object sender, System.EventArgs eventArgs)
        {
            if (IsPending) return;

            UpdateContent();
        }

        /// <summary>
        /// Rebuilds every bound collection from a fresh factory. Replacing whole
        /// ObservableCollection instances makes each property raise one change notification instead
        /// of many item events.
        /// </summary>
        private void UpdateContent()
        {
            if (IsPending) return;

            // Use the created information to update the ViewModels
            var factory = new RotaryMotorDetailFactory(_isPending,
                                                   _errorOccurred,
                                                   _detailsControllerStrategy.Result,
                                                   _detailsControllerStrategy.AmbientConditions,
                                                   _detailsControllerStrategy.MotorDimensioningSpecifications,
                                                   _detailsControllerStrategy.MotorSolution,
                                                   _detailsControllerStrategy.IsConverterIntegrated,
                                                   _globalization);
            // IsConfig is set before the tooltip is chosen further down, which reads it.
            IsConfig = _detailsControllerStrategy.ConsiderOptions;
            // The suitability rows depend on _showDetails, the same flag the show/hide motor
            // details command toggles.
            SuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(factory.GetSuitabilityData(_showDetails));
            _showMechanicalBrakeSuitabilityWithEmergecy = _detailsControllerStrategy.MotorDimensioningSpecifications.BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;
            _showMechanicalBrakeSuitabilityWithoutMechanics = !_detailsControllerStrategy.IsMechanicsSpecifiedForMechanicalBrake;
            ShowMechanicalBrakeShowDetailsButton = !_showMechanicalBrakeSuitabilityWithoutMechanics;
            // Three header cases: without mechanics only the catalog header shows; with mechanics
            // and details expanded both show; with mechanics and details collapsed neither shows.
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
            // Falls back to an empty header when no globalization service is present or it returns
            // null.
            MechanicalBrakeSuitabilityHeaderText = _globalization?.GetTranslatedText("ID_MechanicalBrakeSuitability") ?? string.Empty;
            // The brake collections are built after the header flags above, because the factory
            // calls receive those flags.
            MechanicalBrakeSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(factory.GetMechanicalBrakeSuitabilityData(_showMechanicalBrakeSuitabilityWithoutMechanics, _showMechanicalBrakeSuitabilityWithEmergecy));
            MechanicalBrakingDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(factory
                .GetMechanicalBrakingDetailsData(_showMechanicalBrakeSuitabilityWithoutMechanics, _showMechanicalBrakeDetailsGroupHeader, _showMechanicalBrakeSuitabilityWithEmergecy,
                    GetCriticalMovementText()));
            MechanicalBrakeProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(
                factory.GetMechanicalBrakeProductDetailsData(_showMechanicalBrakeCatalogDataGroupHeader));
            // With mechanics specified, the details header is then kept only when at least one
            // built row has ShowDetails set; with no rows it becomes false even when details are
            // expanded.
            if (!_showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                ShowMechanicalBrakeDetailsGroupHeader = MechanicalBrakingDetailsCollection.Any(x => x.ShowDetails);
            }
            MotorOperationPointsCollection = new ObservableCollection<DetailModel>(factory.GetMotorOperationsPoints());
            // The motor currents come from the complete dimensioning data, and a null anywhere
            // along that chain passes null to the factory.
            ElectricalDataCollection = new ObservableCollection<DetailModel>(factory.GetElectricalData(_detailsControllerStrategy?.Result?.CompleteDimensioningData?.MotorCurrents));
            IntegratedMotorCollection = new ObservableCollection<SuitabilityDetailModel>(factory.GetIntegratedMotorData());
            IntegratedConverterCollection = new ObservableCollection<SuitabilityDetailModel>(factory.GetIntegratedConverterData());
            RegenerativePowerCollection = new ObservableCollection<SuitabilityDetailModel>(factory.GetRegenerativePowersData());
            InertiaDataCollection = new ObservableCollection<SuitabilityDetailModel>(factory.GetInertiaData());
            // A configured motor uses the "actual" inertia tooltip text id and any other motor the
            // "basic" one.
            InertiaToolTip = IsConfig ? _globalization?.GetTranslatedText("ID_DetailsView_Inertia_ToolTip_Actual") : _globalization?.GetTranslatedText("ID_DetalisView_Inertia_ToolTip_Basic");
            OperatingFrequency = factory.GetOperatingFrequency();
            FieldWeakeningFactor = factory.GetFieldWeakeningFactor();

            // Curves and visibility flags are derived from the same strategy result that filled
            // the collections above.
            UpdateCurves();
            SetVisibilityFlags();

            // Re-evaluates whether the developer-info button is enabled, since that depends on the
            // new result's order number.
            if (DevInfoButtonIsVisible)
            {
                ((DelegateCommand)ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Builds the label for the critical movement. The first identifier is increased by one
        /// before formatting, so a value of 2 fills the placeholder with 3; a non-empty name such
        /// as "Lift" then gives "&lt;text&gt;: Lift".
        /// </summary>
        private string GetCriticalMovementText()
        {
            var motionProfileMovementIdentifiers = _detailsControllerStrategy?.GetMotionProfileMovementIdentifiers();
            var moveText = _globalization?.GetTranslatedText("ID_Brake_CriticalMoveNumber_With_Move_Prefix");

            // A missing translation turns into an empty format string, so the result is then empty
            // or only the appended name.
            moveText = string.Format(moveText ?? string.Empty, motionProfileMovementIdentifiers.Item1 + 1);
            if (!string.IsNullOrEmpty(motionProfileMovementIdentifiers.Item2))
            {
                moveText += ": " + motionProfileMovementIdentifiers.Item2;
            }

            return moveText;
        }

        /// <summary>
        /// Sets exactly one of three states for the main area: motor not in the database, no motor
        /// selected, or the solution.
        /// </summary>
        private void SetVisibilityFlags()
        {
            // A motor counts as selected only when the result has a DataId whose base type id is
            // not null or empty; a null result or DataId makes this false.
            bool hasSelectedMotor = _detailsControllerStrategy.Result?.DataId?.IsBaseTypeDataIdNullOrEmpty() == false;
            ShowMotorNotAvailableInDatabase = false;
            // The not-in-database flag is raised only when the result explicitly reports false; an
            // unknown availability leaves it off.
            if (_detailsControllerStrategy?.Result?.ProductAvailableInDatabase != null)
                ShowMotorNotAvailableInDatabase = !_detailsControllerStrategy.Result.ProductAvailableInDatabase.Value;

            // "Not in database" wins over "no motor selected", and the solution shows only when
            // neither applies.
            ShowNoMotorSelected = !hasSelectedMotor && ! ShowMotorNotAvailableInDatabase;
            ShowSolution = !ShowMotorNotAvailableInDatabase && ! ShowNoMotorSelected;
            SetMechanicalBrakeSuitabilityVisibility();
            SetDetailsGroupVisibility();
            SetRegenerativePowersVisibility();
            // Picks the group title text id: the motor-converter system title when the converter
            // is integrated, otherwise the motor suitability title.
            MotorSuitabilityGroupTextId = _detailsControllerStrategy?.IsConverterIntegrated == true ? "Sizer_ID_MotorConverterSystem" : "ID_MotorSuitability";

            if (DevInfoButtonIsVisible)
            {
                ((DelegateCommand)ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Maps the strategy state onto the pending and error flags, then refreshes. For a running
        /// or pending state the refresh returns at once, leaving the old content in place.
        /// </summary>
        private void OnStateChanged(object sender, System.EventArgs eventArgs)
        {
            switch (_detailsControllerStrategy.State)
            {
                case SearchServiceState.ServiceIsRunning:
                case SearchServiceState.Pending:
                    IsPending = true;
                    _errorOccurred = false;
                    break;
                // A failure ends the pending phase and marks the error, so the factory built next
                // can show the failed state.
                case SearchServiceState.ServiceFailed:
                    IsPending = false;
                    _errorOccurred = true;
                    break;
                default:
                    IsPending = false;
                    _errorOccurred = false;
                    break;
            }

            UpdateContent();
        }

        /// <summary>
        /// Redraws the torque and power charts from the current result; with no result the existing
        /// curves are left unchanged.
        /// </summary>
        private void UpdateCurves()
        {
            var motorDetails = _detailsControllerStrategy.Result;
            if (motorDetails == null)
            {
                return;
            }

            // The curves already on each chart are copied and handed to the creator together with
            // the motor details, so the new series are built with those lines.
            var torqueSpeedMechanicalSystemLines = MotorChartsViewModel.TorqueOverSpeedCurvesChartViewModel.SpeedCurves.ToList();
            var torqueOverSpeedCurves = new MotorSpeedCurveCreator().CreateSeries(motorDetails, torqueSpeedMechanicalSystemLines);

            var powerSpeedMechanicalSystemLines = MotorChartsViewModel.PowerOverSpeedCurvesChartViewModel.SpeedCurves.ToList();
            // The power chart uses the creator built with the flags true and false, the torque
            // chart the one built with defaults.
            var powerOverSpeedCurves = new MotorSpeedCurveCreator(true, false).CreateSeries(motorDetails, powerSpeedMechanicalSystemLines);

            // Time curve information may be null when no complete dimensioning data exists; it is
            // passed on as is.
            TimeCurveInfos timeCurveInfos = motorDetails.CompleteDimensioningData?.TimeCurveInfos;
            MotorChartsViewModel.UpdateCurves(torqueOverSpeedCurves, powerOverSpeedCurves, timeCurveInfos);
        }

        /// <summary>
        /// Selects the motor whose details are shown. A null motor passes null ids to the strategy
        /// and empty values to the ramp-up controller.
        /// </summary>
        public void SetMotorToShowDetails(UIBaseTypeModel motor, bool useSelectedBaseTypeFromPersistance, bool considerOptions)
        {
            _considerOptions = considerOptions;
            // The view-level brake suitability switch follows considerOptions from now on,
            // replacing the constructor value.
            _showMechanicalBrakeSuitabilityByView = considerOptions;
            // Sends the data id and the series id of the converter the motor was dimensioned with,
            // which is null when there is none.
            _detailsControllerStrategy.SetMotorDataIdAndBasetypeOrdernumberToShowDetails(motor?.UiMotorProductId.DataId, motor?.UiMotorProductId.DimensionedWithFrequencyConverter?.SeriesId, useSelectedBaseTypeFromPersistance, considerOptions);
            _developerInfoViewModel.DataId = motor?.UiMotorProductId.DataId;
            // With a null motor each text part becomes an empty string, the delta connection check
            // becomes false, and the converter series id becomes -1.
            _rampUpController.SetMotorInputData(
                new RampUpMotorInputData(
                    useSelectedBaseTypeFromPersistance,
                    motor?.UiMotorProductId.DataId.GetBaseTypeOrderNumber() ?? string.Empty,
                    motor?.UiMotorProductId.DataId.GetBaseTypeShortOptions() ?? string.Empty,
                    motor?.UiMotorProductId.DataId.GearboxFullOrderNo ?? string.Empty,
                    motor?.UiMotorProductId.DataId.AdapterFullOrderNo ?? string.Empty,
                    motor?.UiMotorProductId.DataId.MotorConnection == Connection.Delta,
                    motor?.UiMotorProductId.DimensionedWithFrequencyConverter?.SeriesId ?? -1));
        }

        /// <summary>
        /// The brake suitability group needs two things: the view switch or the options flag, and
        /// mechanical brake catalog data in the result.
        /// </summary>
        private void SetMechanicalBrakeSuitabilityVisibility()
        {
            if (_showMechanicalBrakeSuitabilityByView || _considerOptions)
            {
                ShowMechanicalBrakeSuitabilityGroup = _detailsControllerStrategy?.Result?.CompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCatalogData != null;
            }
            else
            {
                ShowMechanicalBrakeSuitabilityGroup = false;
            }
        }

        private void SetDetailsGroupVisibility()
        {
            // Shown when the result carries integrated motor data, integrated converter data, or
            // both.
            ShowIntegratedComponentsGroup =
                (_detailsControllerStrategy?.Result?.IntegratedComponentsData?.MotorData != null) ||
                (_detailsControllerStrategy?.Result?.IntegratedComponentsData?.ConverterData != null);
        }

        private void SetRegenerativePowersVisibility()
        {
            // Shown only when the result has regenerative power data; a null result hides the
            // group.
            ShowRegenerativePowersGroup =
                (_detailsControllerStrategy?.Result?.MotorRegenerativePowers != null);
        }

        /// <summary>
        /// Shows the developer-info button only when an environment variable is set to a value that
        /// parses as the integer 1. A missing variable, other numbers or non-numeric text all leave
        /// the button hidden.
        /// </summary>
        private void HandleDeveloperInfoButton()
        {
            DevInfoButtonIsVisible = false;
            // TryParse failing yields null, so the check below is false and the button stays
            // hidden.
            int? showDevInfo = int.TryParse(System.Environment.GetEnvironmentVariable("SZ4TST_showDeveleoperInfos.rotaryMotor"), out var value) ? value : null;
            if (showDevInfo == 1)
            {
                DevInfoButtonIsVisible = true;
                ((DelegateCommand)ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }
        }

        private bool OnShowDeveloperInfoCommandCanExecute()
        {
            // The developer info can be opened only when the current result has a non-empty order
            // number; a null result disables it.
            if (!string.IsNullOrEmpty(_detailsControllerStrategy.Result?.OrderNumber))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Initializes the developer-info view model, shows it in a full-size popup, and
        /// deinitializes it once ShowModal returns.
        /// </summary>
        private void OnShowDeveloperInfoCommandExecute()
        {
            // The popup's OK, cancel and close actions are taken from the developer-info view
            // model, which must therefore be initialized first.
            _developerInfoViewModel.Initialize();
            var sizerPopup = new SizerPluginPopUpService.SizerPopupDefinition
            {
                Content = _developerInfoViewModel,
                TitleTextId = "Motor - Developer Infos",
                OkCommand = _developerInfoViewModel.OkCommand,
                CancelCommand = _developerInfoViewModel.CancelCommand,
                Buttons = SizerPluginPopUpService.SizerPopupFooterButtons.Ok,
                Size = SizerPluginPopUpService.SizerPopUpSize.Full,
                HeaderButtons = SizerPluginPopUpService.SizerPopupHeaderButtons.Close,
                CloseCommand = _developerInfoViewModel.CancelCommand,
            };

            // Without a popup service nothing is shown, but the developer-info view model is still
            // deinitialized.
            _popupService?.ShowModal(sizerPopup);
            _developerInfoViewModel.Deinitialize();
        }

        private bool OnShowHideMotorDetailCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Toggles the expanded state of the motor suitability group and rebuilds only the
        /// suitability collection; the other collections stay as they were.
        /// </summary>
        private void OnShowHideMotorDetailCommandExecute()
        {
            ShowDetails = !ShowDetails;
            // The button shows a hide text id while details are expanded and a show text id while
            // they are collapsed.
            MotorSuitabilityDetailsButton = ShowDetails ? "ID_Hide_Details" : "ID_Show_Details";

            // Builds a factory with the current pending and error flags, so the toggled rows match
            // what UpdateContent would produce with the new setting.
            var factory = new RotaryMotorDetailFactory(_isPending,
                _errorOccurred,
                _detailsControllerStrategy.Result,
                _detailsControllerStrategy.AmbientConditions,
                _detailsControllerStrategy.MotorDimensioningSpecifications,
                _detailsControllerStrategy.MotorSolution,
                _detailsControllerStrategy.IsConverterIntegrated,
                _globalization);
            SuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(factory.GetSuitabilityData(_showDetails));
        }

        private bool OnShowHideMechanicalBrakeDetailCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Toggles the mechanical brake details and rebuilds only the three brake collections,
        /// repeating the header rules that UpdateContent applies.
        /// </summary>
        private void OnShowHideMechanicalBrakeDetailCommandExecute()
        {
            ShowMechanicalBrakeDetails = !ShowMechanicalBrakeDetails;

            // The button's text id follows the toggled state in the same way as the motor details
            // button.
            MechanicalBrakeSuitabilityDetailsButtonText = ShowMechanicalBrakeDetails ? "ID_Hide_Details" : "ID_Show_Details";

            // Same three header cases as in UpdateContent; the header flags must be set before the
            // factory calls below read them.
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

            MechanicalBrakeSuitabilityHeaderText = _globalization?.GetTranslatedText("ID_MechanicalBrakeSuitability") ?? string.Empty;
            
            // Unlike UpdateContent, this tolerates a null strategy, in which case a missing
            // converter flag counts as not integrated.
            var factory = new RotaryMotorDetailFactory(_isPending,
                _errorOccurred,
                _detailsControllerStrategy?.Result,
                _detailsControllerStrategy?.AmbientConditions,
                _detailsControllerStrategy?.MotorDimensioningSpecifications,
                _detailsControllerStrategy?.MotorSolution,
                _detailsControllerStrategy?.IsConverterIntegrated == true,
                _globalization);

            MechanicalBrakeSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(factory.GetMechanicalBrakeSuitabilityData(_showMechanicalBrakeSuitabilityWithoutMechanics, _showMechanicalBrakeSuitabilityWithEmergecy));
            MechanicalBrakingDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(factory.GetMechanicalBrakingDetailsData(_showMechanicalBrakeSuitabilityWithoutMechanics, _showMechanicalBrakeDetailsGroupHeader, _showMechanicalBrakeSuitabilityWithEmergecy, GetCriticalMovementText()));
            MechanicalBrakeProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(factory.GetMechanicalBrakeProductDetailsData(_showMechanicalBrakeCatalogDataGroupHeader));
            // With mechanics specified, the details header remains only when a built row wants
            // details shown, as in UpdateContent.
            if (!_showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                ShowMechanicalBrakeDetailsGroupHeader = MechanicalBrakingDetailsCollection.Any(x => x.ShowDetails);
            }
        }
        #endregion
    }
}
