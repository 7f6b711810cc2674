/*
 * Shows the details of the selected drive system: gearbox and braking resistor suitability rows,
 * ramp-up data and torque, power and time curves. Initialize builds a controller strategy from the
 * axis and the injected factories, subscribes to its events and wraps it with the details service
 * in a state machine. SetMotorToShowDetails passes the chosen motor's data id to that strategy and
 * the ramp-up controller. UpdateContent rebuilds the row collections from the strategy's current
 * result through detail factories, then refreshes the curves. The show/hide commands flip a flag,
 * swap the button caption and rebuild the rows. Initialize must run before the other members, and
 * Deinitialize reverses its subscriptions.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.RampUp;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.DriveSystem;
using Desktop.Motor.UI.Frontend.Common.Models;
using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.DriveSystemModels;
using Desktop.Motor.UI.Printing;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Annotations;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

using JetBrains.Annotations;
namespace Desktop.Motor.UI.Frontend.DriveSystemViewModels
{
    /// <summary>
    /// The generic arguments tie the base class to the drive-system details service, its input and
    /// its result. Members used here but not declared here, such as IsPending, _errorOccurred,
    /// DetailsControllerStrategy and ControllerStateMachine, come from that base.
    /// </summary>
    public class DriveSystemDetailsViewModel : AbstractDetailsViewModel<IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>,
        GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>
    {
        /// <summary>
        /// Suitability rows and product-detail rows for the gearbox; both are replaced as whole new
        /// collections, never changed item by item.
        /// </summary>
        private ObservableCollection<SuitabilityDetailModel> _gearBoxSuitabilityCollection;
        private ObservableCollection<SuitabilityDetailModel> _gearBoxProductDetailsCollection;

        /// <summary>
        /// Held only so Initialize can hand it to the controller strategy.
        /// </summary>
        private readonly IChangeObserver _changeObserver;
        private readonly bool _useDataIdFromAdapter;
        private string _gearBoxSuitabilityDetailsButton;
        private bool _isGearBoxSuitabilityDetailsButtonVisible;
        private bool _showGearBoxDetails;
        private bool _showHydraInfo;
        /// <summary>
        /// Passed into every DriveSystemDetailsFactory that CreateMotorDetailFactory builds.
        /// </summary>
        private readonly bool _isEnableBearingLifetime;
        private bool _showProductDetails;
        private bool _showBrakingResistorDetails;
        private ObservableCollection<SuitabilityDetailModel> _brakingResistorSuitabilityCollection;
        private ObservableCollection<SuitabilityDetailModel> _brakingResistorProductDetailsCollection;
        private bool _showBrakingResistorProductData;
        private bool _showBrakingResistor;
        private string _brakingResistorShowDetailsButtonText;
        private string _brakingResistorSuitabilityTitleText;
        /// <summary>
        /// Shared with RampUpViewModel, and given the selected motor's order data in
        /// SetMotorToShowDetails.
        /// </summary>
        private readonly IRampUpController _rampUpController;
        /// <summary>
        /// Created in the constructor, not in Initialize, so RampUpViewModel is non-null before
        /// Initialize; Initialize and Deinitialize only start and stop it.
        /// </summary>
        private RampUpViewModel _rampUpViewModel;

        /// <summary>
        /// Initialize casts this to IAxis, so the instance passed in must also implement IAxis or
        /// that cast throws InvalidCastException.
        /// </summary>
        private IReadOnlyAxis ReadOnlyAxis { get; }
        /// <summary>
        /// The service the state machine runs to get GetDriveSystemDetailsResult values.
        /// </summary>
        private IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> GetGearedMotorDetails { get; }
        private IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput,
            GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> GetDefaultFactorsForSimpleSelection { get; }
        private IDriveSystemBrakingResistorFactory BrakingResistorFactory { get; }
        private IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }
        private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
        /// <summary>
        /// Initialize takes the converter data provider factory and the axis data factory from this
        /// object.
        /// </summary>
        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }
        private IMechanicalSystemDataFactory MechanicalSystemDataFactory { get; }
        private IFeatureToggleState FeatureToggleState { get; }

        public ObservableCollection<SuitabilityDetailModel> GearBoxSuitabilityCollection
        {
            get => _gearBoxSuitabilityCollection;
            set => SetProperty(ref _gearBoxSuitabilityCollection, value);
        }

        /// <summary>
        /// Every assignment also recomputes ShowProductDetails: true only when the new collection
        /// is non-null, non-empty and ShowGearBoxDetails is set. Example: three rows with details
        /// hidden gives false.
        /// </summary>
        public ObservableCollection<SuitabilityDetailModel> GearBoxProductDetailsCollection
        {
            get => _gearBoxProductDetailsCollection;
            set
            {
                SetProperty(ref _gearBoxProductDetailsCollection, value);
                ShowProductDetails = GearBoxProductDetailsCollection != null && GearBoxProductDetailsCollection.Any() &&
                                     ShowGearBoxDetails;
            }
        }

        public ObservableCollection<SuitabilityDetailModel> BrakingResistorSuitabilityCollection
        {
            get => _brakingResistorSuitabilityCollection;
            set => SetProperty(ref _brakingResistorSuitabilityCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> BrakingResistorProductDetailsCollection
        {
            get => _brakingResistorProductDetailsCollection;
            set => SetProperty(ref _brakingResistorProductDetailsCollection, value);
        }

        public RampUpViewModel RampUpViewModel
        {
            get => _rampUpViewModel;
            set => SetProperty(ref _rampUpViewModel, value);
        }

        [UsedImplicitly]
        public DelegateCommand ShowHideGearBoxDetailsCommand { get; private set; }
        [UsedImplicitly]
        public DelegateCommand ShowHideDetailsCommand { get; private set; }

        [UsedImplicitly]
        public string GearBoxSuitabilityDetailsButton
        {
            get => _gearBoxSuitabilityDetailsButton;
            set => SetProperty(ref _gearBoxSuitabilityDetailsButton, value);
        }

        [UsedImplicitly]
        public bool IsGearBoxSuitabilityDetailsButtonVisible
        {
            get => _isGearBoxSuitabilityDetailsButtonVisible;
            set => SetProperty(ref _isGearBoxSuitabilityDetailsButtonVisible, value);
        }

        /// <summary>
        /// Recomputes ShowProductDetails by the same rule as the GearBoxProductDetailsCollection
        /// setter, so changing either input keeps the flag consistent.
        /// </summary>
        [UsedImplicitly]
        public bool ShowGearBoxDetails
        {
            get => _showGearBoxDetails;
            set
            {
                SetProperty(ref _showGearBoxDetails, value);
                ShowProductDetails = GearBoxProductDetailsCollection != null && GearBoxProductDetailsCollection.Any() &&
                                     ShowGearBoxDetails;
            }
        }

        [UsedImplicitly]
        public bool ShowProductDetails
        {
            get => _showProductDetails;
            set => SetProperty(ref _showProductDetails, value);
        }

        [UsedImplicitly]
        public bool ShowBrakingResistorDetails
        {
            get => _showBrakingResistorDetails;
            set => SetProperty(ref _showBrakingResistorDetails, value);
        }

        [UsedImplicitly]
        public bool ShowBrakingResistorProductData
        {
            get => _showBrakingResistorProductData;
            set => SetProperty(ref _showBrakingResistorProductData, value);
        }

        [UsedImplicitly]
        public bool ShowBrakingResistor
        {
            get => _showBrakingResistor;
            set => SetProperty(ref _showBrakingResistor, value);
        }

        [UsedImplicitly]
        public string BrakingResistorShowDetailsButtonText
        {
            get => _brakingResistorShowDetailsButtonText;
            set => SetProperty(ref _brakingResistorShowDetailsButtonText, value);
        }

        [UsedImplicitly]
        public string BrakingResistorSuitabilityTitleText
        {
            get => _brakingResistorSuitabilityTitleText;
            set => SetProperty(ref _brakingResistorSuitabilityTitleText, value);
        }

        [UsedImplicitly]
        public bool ShowHydraInfo
        {
            get => _showHydraInfo;
            set => SetProperty(ref _showHydraInfo, value);
        }

        /// <summary>
        /// A fixed resource key, the same for every instance.
        /// </summary>
        [UsedImplicitly]
        public static string BrakingResistorCharacteristicsImageId => "ID_BrakingResistor_Characteristics";

        /// <summary>
        /// Only stores dependencies and creates the ramp-up view model. Building the strategy,
        /// subscribing to events and starting the state machine are left to Initialize.
        /// </summary>
        public DriveSystemDetailsViewModel(IReadOnlyAxis readOnlyAxis,
            IChangeObserver changeObserver,
            IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getGearedMotorDetails,
            IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput,
                GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> getDefaultFactorsForSimpleSelection,
            IDriveSystemBrakingResistorFactory brakingResistorFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            ISizerPluginPopUpService popupService, ISizerGlobalization globalization,
            bool considerOptions, bool showMechanicalBrakeSuitabilityByView,
            bool isConfig, bool useDataIdFromAdapter, bool enableBearingLifetime,
            IRampUpController rampUpController,
            IFeatureToggleState featureToggleState,
            ISizerLogger logger)
            : base(popupService, globalization, logger, considerOptions, showMechanicalBrakeSuitabilityByView, isConfig)
        {
            ReadOnlyAxis = readOnlyAxis;
            GetGearedMotorDetails = getGearedMotorDetails;
            GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _changeObserver = changeObserver;
            _useDataIdFromAdapter = useDataIdFromAdapter;
            // SetVisibilityFlags reads _isConfig to decide whether the braking resistor section
            // can appear at all.
            _isConfig = isConfig;
            BrakingResistorFactory = brakingResistorFactory;
            _isEnableBearingLifetime = enableBearingLifetime;
            MechanicalSystemDataFactory = mechanicalSystemDataFactory;
            ConfigResultsProviderFactory = configResultsProviderFactory;
            LoadDataProviderFactory = loadDataProviderFactory;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _rampUpController = rampUpController;
            FeatureToggleState = featureToggleState;
            // Built in the details-view context with the same controller and feature toggles this
            // view model holds.
            _rampUpViewModel = new RampUpViewModel(RampUpViewModel.Context.InDetailsView, popupService, _rampUpController, globalization, FeatureToggleState);
        }

        public override void Initialize()
        {
            // The current culture is read once here, so the strategy keeps the culture that was
            // active at initialization.
            DetailsControllerStrategy = new DriveSystemDetailsViewControllerStrategy((IAxis)ReadOnlyAxis,
                _changeObserver,
                _useDataIdFromAdapter,
                ConsiderOptions,
                GetDefaultFactorsForSimpleSelection,
                Globalization.GetCurrentCulture(),
                BrakingResistorFactory,
                AuxiliaryInterfacesFactory.ConverterDataProviderForDriveSystemFactory,
                ConfigResultsProviderFactory,
                LoadDataProviderFactory,
                AuxiliaryInterfacesFactory.AxisDataForMotorFactory,
                MechanicalSystemDataFactory);

            // These handlers are attached before ControllerStateMachine.Initialize at the end, so
            // events raised from then on reach them. Deinitialize removes exactly these two.
            DetailsControllerStrategy.ResultChanged += OnResultChanged;
            DetailsControllerStrategy.StateChanged += OnStateChanged;

            ControllerStateMachine =
                new ControllerStateMachine<IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>,
                    GetDriveSystemDetailsInput,
                    GetDriveSystemDetailsResult>(GetGearedMotorDetails, DetailsControllerStrategy, Logger);

            // Backing fields are written directly, so no property-change notifications are raised
            // for these starting values.
            IsPending = false;
            _errorOccurred = false;
            _motorSuitabilityDetailsButton = Globalization.GetTranslatedText("ID_Show_Details");
            _gearBoxSuitabilityDetailsButton = Globalization.GetTranslatedText("ID_Show_Details");
            _mechanicalBrakeShowDetailsButtonText = Globalization.GetTranslatedText("ID_Show_Details");
            _isGearBoxSuitabilityDetailsButtonVisible = false;

            // The charts must exist before UpdateCurves reads their current speed curves.
            // Deinitialize sets this to null and the next Initialize creates a new one.
            MotorChartsViewModel = new MotorChartsViewModel(ConsiderOptions, false);
            MotorChartsViewModel.Initialize();
            _rampUpViewModel.Initialize();

            // The braking resistor toggle can always execute.
            ShowHideDetailsCommand = new DelegateCommand(OnShowHideDetailCommandExecute, () => { return true; });
            ShowHideMotorDetailsCommand =
                new DelegateCommand(OnShowHideMotorDetailCommandExecute, OnShowHideMotorDetailCommandCanExecute);
            ShowHideGearBoxDetailsCommand =
                new DelegateCommand(OnShowHideGearBoxDetailCommandExecute, OnShowHideGearBoxDetailCommandCanExecute);
            ShowHideMechanicalBrakeDetailsCommand =
                new DelegateCommand(OnShowHideMechanicalBrakeDetailCommandExecute,
                    OnShowHideMechanicalBrakeDetailCommandCanExecute);

            // Built before the state machine starts, so the result may still be null. The first
            // braking resistor rows come from whatever the factory yields for that state and the
            // current details flag.
            var detailFactory = new ConverterDetailsFactory(DetailsControllerStrategy?.Result, Globalization, IsPending, _errorOccurred);

            BrakingResistorSuitabilityCollection =
                new ObservableCollection<SuitabilityDetailModel>(
                    detailFactory.GetBrakingResistorSuitabilityData(_showBrakingResistorDetails));

            BrakingResistorProductDetailsCollection =
                new ObservableCollection<SuitabilityDetailModel>(
                    detailFactory.GetBrakingResistorProductDetailsSuitabilityData(_showBrakingResistorDetails));

            BrakingResistorSuitabilityTitleText = Globalization.GetTranslatedText("ID_BrakingResistor_Suitability");

            // Started only after the strategy, event handlers, commands and first collections are
            // in place.
            ControllerStateMachine.Initialize();

            // Both null-conditional comparisons give false when any link is null. A missing
            // DimSpecs therefore means no emergency variant. A null
            // IsMechanicsSpecifiedForMechanicalBrake counts as specified, which keeps the details
            // button visible. Example: false there sets WithoutMechanics true and hides the
            // button.
            _showMechanicalBrakeSuitabilityWithEmergecy = DetailsControllerStrategy?.DimSpecs?.MotorDimSpecs?.BrakeRequired ==
                                                           BrakeRequired.Yes;
            _showMechanicalBrakeSuitabilityWithoutMechanics =
                DetailsControllerStrategy?.IsMechanicsSpecifiedForMechanicalBrake == false;
            _showMechanicalBrakeShowDetailsButton = !_showMechanicalBrakeSuitabilityWithoutMechanics;
        }

        /// <summary>
        /// DetailsControllerStrategy is used without a null check, so Initialize must have run
        /// first.
        /// </summary>
        public override void Deinitialize()
        {
            DetailsControllerStrategy.ResultChanged -= OnResultChanged;
            DetailsControllerStrategy.StateChanged -= OnStateChanged;

            MotorChartsViewModel.Deinitialize();
            // Cleared so that a later Initialize builds fresh charts.
            MotorChartsViewModel = null;
            _rampUpViewModel.Deinitialize();

            ControllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Config mode follows the strategy's ConsiderOptions on every update.
        /// </summary>
        protected override void UpdateContent()
        {
            IsConfig = DetailsControllerStrategy.ConsiderOptions;

            // The type test leaves the gearbox collections unchanged if CreateMotorDetailFactory
            // returns a different DetailFactory type.
            if (CreateMotorDetailFactory() is DriveSystemDetailsFactory driveSystemDetailsFactory)
            {
                GearBoxSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(
                    driveSystemDetailsFactory.GetGearBoxSuitabilityData(_showGearBoxDetails));
                FillGearBoxProductDetailsCollection(driveSystemDetailsFactory);
            }

            // Set true on every update, while Initialize starts it as false; the gearbox button
            // appears only once content has been updated.
            IsGearBoxSuitabilityDetailsButtonVisible = true;

            // A new factory each time, so the rows reflect the current Result, IsPending and
            // _errorOccurred.
            var detailFactory = new ConverterDetailsFactory(DetailsControllerStrategy?.Result, Globalization, IsPending, _errorOccurred);

            BrakingResistorSuitabilityCollection =
                new ObservableCollection<SuitabilityDetailModel>(
                    detailFactory.GetBrakingResistorSuitabilityData(ShowBrakingResistorDetails));

            BrakingResistorProductDetailsCollection =
                new ObservableCollection<SuitabilityDetailModel>(
                    detailFactory.GetBrakingResistorProductDetailsSuitabilityData(ShowBrakingResistorDetails));

            // The base update runs after this class's collections are rebuilt, and the curves are
            // refreshed last.
            base.UpdateContent();

            UpdateCurves();
        }

        /// <summary>
        /// Returns without touching the charts when there is no result. Otherwise it merges the
        /// result into copies of the existing torque and power series. The first
        /// MotorSpeedCurveCreator argument is false for torque and true for power. The time curve
        /// infos may be null if any link in the chain is null.
        /// </summary>
        private void UpdateCurves()
        {
            GetDriveSystemDetailsResult result = DetailsControllerStrategy.Result;
            if (result == null)
            {
                return;
            }

            // ToList takes a snapshot of the current series before CreateSeries combines them with
            // the result.
            var speedCurveSeries = MotorChartsViewModel.TorqueOverSpeedCurvesChartViewModel.SpeedCurves.ToList();
            var torqueCurvesFinal = new MotorSpeedCurveCreator(false, false).CreateSeries(result, speedCurveSeries);
            var powerCurveSeries = MotorChartsViewModel.PowerOverSpeedCurvesChartViewModel.SpeedCurves.ToList();
            var powerCurvesFinal = new MotorSpeedCurveCreator(true, false).CreateSeries(result, powerCurveSeries);
            var driveSystemData = result.GearedMotorOrDriveSystemData;
            var motorDimensioningData = driveSystemData?.MotorCompleteDimensioningData;
            var timeCurveInfos = motorDimensioningData?.TimeCurveInfos;

            MotorChartsViewModel.UpdateCurves(torqueCurvesFinal, powerCurvesFinal, timeCurveInfos);
        }

        /// <summary>
        /// Replaces the product rows only when output-shaft mechanical utilization or planetary
        /// gearbox results exist. Otherwise the previous collection and its ShowProductDetails
        /// value stay as they were.
        /// </summary>
        private void FillGearBoxProductDetailsCollection(DriveSystemDetailsFactory detailFactory)
        {
            if (DetailsControllerStrategy.Result?.GearedMotorOrDriveSystemData?.GearBoxDimensioningResults
                ?.MechanicalUtilizationOutputShaft != null
                || DetailsControllerStrategy.Result?.GearedMotorOrDriveSystemData?.PlanetaryGearboxResults != null)
            {
                GearBoxProductDetailsCollection =
                    new ObservableCollection<SuitabilityDetailModel>(
                        detailFactory.GetGearBoxProductDetailsData(_showGearBoxDetails));
            }
        }

        /// <summary>
        /// Stores considerOptions as the view's mechanical brake flag. It then passes the motor's
        /// data id, or null for a null motor, to the strategy with a null second argument.
        /// </summary>
        public override void SetMotorToShowDetails(UIBaseTypeModel motor, bool useSelectedBaseTypeFromPersistence,
            bool considerOptions)
        {
            _showMechanicalBrakeSuitabilityByView = considerOptions;

            DetailsControllerStrategy.SetMotorDataIdToShowDetails(motor?.UiMotorProductId.DataId, null,
                useSelectedBaseTypeFromPersistence, considerOptions);

            // For a null motor, every order string becomes empty, the delta flag is false and the
            // series id is -1. The property pattern is true only for a non-null motor whose
            // connection is Delta.
            _rampUpController.SetMotorInputData(new RampUpMotorInputData(
                useSelectedBaseTypeFromPersistence,
                motor?.UiMotorProductId.DataId.GetBaseTypeOrderNumber() ?? string.Empty,
                motor?.UiMotorProductId.DataId.GetBaseTypeShortOptions() ?? string.Empty,
                motor?.UiMotorProductId.DataId.GearboxFullOrderNo ?? string.Empty,
                motor?.UiMotorProductId.DataId.AdapterFullOrderNo ?? string.Empty,
                motor is {UiMotorProductId.DataId.MotorConnection: Connection.Delta},
                motor?.UiMotorProductId.DimensionedWithFrequencyConverter?.SeriesId ?? -1));
        }

        /// <summary>
        /// The base flags are set first. In config mode the section shows when catalog data exists
        /// or a custom resistor is selected. Product data shows only with catalog data and expanded
        /// details. Example: a custom resistor with no catalog data shows the section but not the
        /// product data. Outside config mode the section is hidden.
        /// </summary>
        protected override void SetVisibilityFlags()
        {
            base.SetVisibilityFlags();

            if (_isConfig)
            {
                BrakingResistorShowDetailsButtonText = ShowBrakingResistorDetails ? Globalization.GetTranslatedText("ID_Hide_Details") : Globalization.GetTranslatedText("ID_Show_Details");
                ShowBrakingResistor = DetailsControllerStrategy?.Result?.BrakingResistorResults?.BrakingResistorCatalogData != null || DetailsControllerStrategy?.Result?.BrakingResistorResults?.CustomBrakingResistorSelected == true;
                ShowBrakingResistorProductData = DetailsControllerStrategy?.Result?.BrakingResistorResults?.BrakingResistorCatalogData != null && ShowBrakingResistorDetails;
            }
            else
            {
                ShowBrakingResistor = false;
            }
        }

        /// <summary>
        /// The header is just the translated text, with true as the second argument. It falls back
        /// to an empty string when Globalization or the text is null.
        /// </summary>
        protected override void DetermineMechBrakeSuitabilityHeader()
        {
            var baseText = Globalization?.GetTranslatedText("ID_MechanicalBrakeSuitability", true) ?? string.Empty;

            MechanicalBrakeSuitabilityHeaderText = baseText;
        }

        /// <summary>
        /// Built fresh on each call from the current pending, error, bearing-lifetime and result
        /// state. Callers test whether it is a DriveSystemDetailsFactory before using gearbox data.
        /// </summary>
        protected override DetailFactory CreateMotorDetailFactory()
        {
            return new DriveSystemDetailsFactory(IsPending, _errorOccurred,
                _isEnableBearingLifetime,
                ReadOnlyAxis,
                Globalization,
                DetailsControllerStrategy.Result);
        }

        /// <summary>
        /// The flag is flipped first; the caption, product-data visibility and both row sets are
        /// then derived from the new value. The factory is created before the flip, which is fine
        /// because the flag is passed into each call.
        /// </summary>
        private void OnShowHideDetailCommandExecute()
        {
            var detailFactory = new ConverterDetailsFactory(DetailsControllerStrategy?.Result, Globalization, IsPending, _errorOccurred);

            ShowBrakingResistorDetails = !ShowBrakingResistorDetails;
            BrakingResistorShowDetailsButtonText = ShowBrakingResistorDetails ? Globalization.GetTranslatedText("ID_Hide_Details") : Globalization.GetTranslatedText("ID_Show_Details");
            ShowBrakingResistorProductData = DetailsControllerStrategy?.Result?.BrakingResistorResults?.BrakingResistorCatalogData != null && ShowBrakingResistorDetails;

            BrakingResistorSuitabilityCollection =
                new ObservableCollection<SuitabilityDetailModel>(
                    detailFactory.GetBrakingResistorSuitabilityData(ShowBrakingResistorDetails));

            BrakingResistorProductDetailsCollection =
                new ObservableCollection<SuitabilityDetailModel>(
                    detailFactory.GetBrakingResistorProductDetailsSuitabilityData(ShowBrakingResistorDetails));
        }

        /// <summary>
        /// The gearbox toggle can always execute.
        /// </summary>
        private bool OnShowHideGearBoxDetailCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// The ShowGearBoxDetails setter also recomputes ShowProductDetails. _showGearBoxDetails
        /// already holds the new value when the rows are rebuilt below.
        /// </summary>
        private void OnShowHideGearBoxDetailCommandExecute()
        {
            ShowGearBoxDetails = !ShowGearBoxDetails;
            GearBoxSuitabilityDetailsButton = ShowGearBoxDetails
                ? Globalization.GetTranslatedText("ID_Hide_Details")
                : Globalization.GetTranslatedText("ID_Show_Details");

            // Only the caption and flag change if the factory is not a DriveSystemDetailsFactory.
            if (CreateMotorDetailFactory() is not DriveSystemDetailsFactory driveSystemDetailsFactory)
            {
                return;
            }

            GearBoxSuitabilityCollection =
                new ObservableCollection<SuitabilityDetailModel>(
                    driveSystemDetailsFactory.GetGearBoxSuitabilityData(_showGearBoxDetails));
            FillGearBoxProductDetailsCollection(driveSystemDetailsFactory);
        }
    }
}
