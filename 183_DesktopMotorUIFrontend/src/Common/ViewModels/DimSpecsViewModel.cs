/*
 * Presents motor dimensioning specifications for UI binding and sends the user's choices back to a
 * DimSpecsController. Initialize creates the controller, subscribes to its three change events,
 * then starts it. Each DimSpecsInformationChanged pushes the controller's state into the string
 * lists, selected indices, brake flags, selection providers and cable-length dropdown. User edits
 * flow the other way: index, brake and inertia-limit setters call the matching controller Set
 * method. The UpdateIsRunning flag blocks the cable-length and brake write-back while values come
 * from the controller. Deinitialize unsubscribes and releases the controller and providers, so
 * Initialize must run before any setter that reaches the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization.EnumTexts;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.GearViewModels;
using Desktop.Load.UI.Backend.Controller;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.UI.Printing;
using System.Collections.ObjectModel;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels
{
    public class DimSpecsViewModel : BindableBase, IViewModel
    {
        #region Private field

        /// <summary>
        /// Created anew each time the gearbox command runs, and deinitialized once ShowModal
        /// returns.
        /// </summary>
        private GearBoxPropertiesViewModel _gearBoxPropertiesViewModel;
        private string _fullMountingPosition;
        private string _gearboxTypeShortName;
        /// <summary>
        /// Joins the texts of several chosen items in the multi-select providers.
        /// </summary>
        private const string SeparatorForMultiSelect = ", ";
        /// <summary>
        /// Created in Initialize and set to null in Deinitialize; the index setters skip forwarding
        /// while it is null.
        /// </summary>
        private DimSpecsController _dimSpecsController;
        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;
        private readonly ISizerGlobalization _globalization;
        /// <summary>
        /// Holds the limit in the range 0.01 to 10000, as built in Initialize and
        /// OnInertiaRatioLimitChanged.
        /// </summary>
        private NumericInputValue _inertiaRatioLimit;
        private bool _isGearboxSettingsAvailable;
        private bool _isPending;
        private readonly IUpdateArticleModal _updateArticleModal;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly ICuNewUpdateArticleControllerFactory _cuNewUpdateArticleControllerFactory;
        private readonly IDimSpecDataProvider _dimSpecDataProvider;
        private readonly ISizerLogger _logger;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> _createLoadCycleService;
        private readonly ICreateLoadCycle4DimensioningControllerStrategyFactory _createLoadCycleStateControllerStrategyFactory;
        /// <summary>
        /// These display lists hold text ids built in the same order as the matching dim spec's
        /// ValueList, so an index into a list is also an index into ValueList.
        /// </summary>
        private ObservableCollection<string> _poleSpeedFrequencyList;
        private ObservableCollection<string> _voltageConnectionList;
        private ObservableCollection<string> _efficiencyClassList;
        private ObservableCollection<string> _daisyChainSupplyList;
        private ObservableCollection<string> _gearLubricantList;
        private SingleSelectDimSpec<PoleSpeedFrequencySelection> _poleSpeedFrequencyDimSpec;
        private SingleSelectDimSpec<WindingsSelection> _voltageConnectionDimSpec;
        private SingleSelectDimSpec<EfficiencyClass> _efficiencyClassDimSpec;
        private SingleSelectDimSpec<DaisyChain> _daisyChainSupplyDimSpec;
        private SingleSelectDimSpec<GearLubricant> _gearLubricantDimSpec;
        /// <summary>
        /// Each index comes from IndexOf on the matching display list, so it is -1 when the current
        /// value's text is not in the list.
        /// </summary>
        private int _selectedPoleSpeedFrequencyIndex;
        private int _selectedVoltageConnectionIndex;
        private int _selectedEfficiencyClassIndex;
        private int _selectedDaisyChainSupplyIndex;
        private int _selectedGearLubricantIndex;
        /// <summary>
        /// Numeric lengths parallel to the text list below it; the selected index is mapped back to
        /// a length through this list.
        /// </summary>
        private List<double> _assumedOrSelectedMotorCableLengthValueList;
        private ObservableCollection<string> _assumedOrSelectedMotorCableLengthTextValueList;
        private int _selectedAssumedOrSelectedMotorCableLengthIndex;
        private bool _assumedOrSelectedMotorCableLengthIsAvailable;
        private bool _assumedOrSelectedMotoCableLengthIsEnabled;
        /// <summary>
        /// The persistence providers are created or updated on every information change and cleared
        /// in Deinitialize.
        /// </summary>
        private MultiSelectWithPersistenceProvider<InertiaClass> _inertiaClassDimSpecProvider;
        private MultiSelectWithPersistenceProvider<RatedSpeed> _ratedSpeedDimSpecProvider;
        private bool _showInfoIconForRatedSpeed;
        private MultiSelectWithPersistenceProvider<CoolingMethod> _coolingMethodDimSpecProvider;
        private SingleSelectWithPersistenceProvider<ControlMode> _controlModeDimSpecProvider;
        private bool _isBrakeRequired;
        private bool _isBrakeVisible;
        private bool _dynamicBrakeCheckSelected;
        private bool _dynamicBrakeCheckVisible;
        private bool _showInertiaRatioWarningLimitInColumn2;
        private SingleSelectWithPersistenceProvider<TemperatureClass> _temperatureClassDimSpecProvider;
        private SingleSelectWithPersistenceProvider<SpeedRange> _speedRangeDimSpecProvider;
        private SingleSelectWithPersistenceProvider<OptimizedFor> _optimizedForDimSpecProvider;
        private SingleSelectWithPersistenceProvider<InverterMounting> _inverterMountingDimSpecProvider;
        private SingleSelectWithPersistenceProvider<PulseFrequency> _pulseFrequencyDimSpecProvider;
        private SingleSelectWithPersistenceProvider<GearBoxRating> _gearBoxRatingDimSpecProvider;

        #endregion

        #region Constructor

        public DimSpecsViewModel(IAxis axis,
            IChangeObserver changeObserver,
            ISizerPluginPopUpService popupService,
            ISizerGlobalization globalization,
            ISS_UpdateArticles updateArticles,
            IUpdateArticleControllerStrategy strategy,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
            IDimSpecDataProvider dimSpecDataProvider,
            IFeatureToggleState featureToggleState,
            ISizerLogger logger,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> createLoadCycleService,
            ICreateLoadCycle4DimensioningControllerStrategyFactory createLoadCycleStateControllerStrategyFactory)
        {
            // Only stores dependencies and creates empty lists; the controller does not exist
            // until Initialize. The lists start empty rather than null because
            // UpdateCollectionIfNeeded reads their Count.
            FeatureToggleState = featureToggleState;
            PoleSpeedFrequencyList = new ObservableCollection<string>();
            VoltageConnectionList = new ObservableCollection<string>();
            EfficiencyClassList = new ObservableCollection<string>();
            DaisyChainSupplyList = new ObservableCollection<string>();
            GearLubricantList = new ObservableCollection<string>();

            _axis = axis;
            _changeObserver = changeObserver;
            // One update-article modal is shared by the controller and the gearbox popup, and
            // Initialize sets it up.
            _updateArticleModal = new Service.UpdateArticleModal(popupService, configInputBuilderFactory, updateArticles, strategy, logger);
            _popupService = popupService;
            _globalization = globalization;
            _cuNewUpdateArticleControllerFactory = cuNewUpdateArticleControllerFactory;
            _dimSpecDataProvider = dimSpecDataProvider;
            _logger = logger;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _createLoadCycleService = createLoadCycleService;
            _createLoadCycleStateControllerStrategyFactory = createLoadCycleStateControllerStrategyFactory;
            // The factories are bound to the globalization service and later build or refresh the
            // selection providers.
            MultiSelectWithPersistenceProviderFactory = new MultiSelectWithPersistenceProviderFactory(_globalization);
            SingleSelectWithPersistenceProviderFactory = new SingleSelectWithPersistenceProviderFactory(_globalization);
        }

        #endregion

        #region ViewControl properties

        public bool IsPending
        {
            get { return _isPending; }
            set
            {
                SetProperty(ref _isPending, value);
            }
        }

        public bool IsGearboxSettingsAvailable
        {
            get { return _isGearboxSettingsAvailable; }
            set { SetProperty(ref _isGearboxSettingsAvailable, value);}
        }

        /// <summary>
        /// Forwards to the controller only when SetProperty reports a change, so the controller
        /// must already exist.
        /// </summary>
        public NumericInputValue InertiaRatioLimit
        {
            get { return _inertiaRatioLimit; }
            set
            {
                var changedProperty = SetProperty(ref _inertiaRatioLimit, value, nameof(InertiaRatioLimit));
                if (changedProperty)
                {
                    // A null domain value clears the limit in the controller. Otherwise the inner
                    // double is wrapped in an SZDouble with the constant 3; for example, 12.5
                    // becomes new SZDouble(12.5, 3).
                    _dimSpecsController.SetInertiaRatioLimit(value.DomainValue == null
                        ? (SZDouble?)null
                        : new SZDouble(value.DomainValue.Value.Value, 3));
                }
            }
        }

        public string FullMountingPosition
        {
            get { return _fullMountingPosition; }
            set
            {
                SetProperty(ref _fullMountingPosition, value);
            }
        }

        public string GearboxTypeShortName
        {
            get { return _gearboxTypeShortName; }
            set
            {
                SetProperty(ref _gearboxTypeShortName, value);
            }
        }

        /// <summary>
        /// Assigned in Initialize; it is null before then.
        /// </summary>
        public System.Windows.Input.ICommand GearBoxSettingCommand { get; set; }

        public ObservableCollection<string> PoleSpeedFrequencyList
        {
            get { return _poleSpeedFrequencyList; }
            set
            {
                SetProperty(ref _poleSpeedFrequencyList, value);
            }
        }

        public ObservableCollection<string> VoltageConnectionList
        {
            get { return _voltageConnectionList; }
            set
            {
                SetProperty(ref _voltageConnectionList, value);
            }
        }

        public ObservableCollection<string> EfficiencyClassList
        {
            get { return _efficiencyClassList; }
            set
            {
                SetProperty(ref _efficiencyClassList, value);
            }
        }

        public ObservableCollection<string> DaisyChainSupplyList
        {
            get { return _daisyChainSupplyList; }
            set
            {
                SetProperty(ref _daisyChainSupplyList, value);
            }
        }

        public ObservableCollection<string> GearLubricantList
        {
            get { return _gearLubricantList; }
            set
            {
                SetProperty(ref _gearLubricantList, value);
            }
        }

        /// <summary>
        /// The ValueList order of these dim specs defines how the selected indices map back to
        /// values.
        /// </summary>
        public SingleSelectDimSpec<PoleSpeedFrequencySelection> PoleSpeedFrequencyDimSpec
        {
            get { return _poleSpeedFrequencyDimSpec; }
            set
            {
                SetProperty(ref _poleSpeedFrequencyDimSpec, value);
            }
        }

        public SingleSelectDimSpec<WindingsSelection> VoltageConnectionDimSpec
        {
            get { return _voltageConnectionDimSpec; }
            set
            {
                SetProperty(ref _voltageConnectionDimSpec, value);
            }
        }

        public SingleSelectDimSpec<EfficiencyClass> EfficiencyClassDimSpec
        {
            get { return _efficiencyClassDimSpec; }
            set
            {
                SetProperty(ref _efficiencyClassDimSpec, value);
            }
        }

        public SingleSelectDimSpec<DaisyChain> DaisyChainSupplyDimSpec
        {
            get { return _daisyChainSupplyDimSpec; }
            set
            {
                SetProperty(ref _daisyChainSupplyDimSpec, value);
            }
        }

        public SingleSelectDimSpec<GearLubricant> GearLubricantDimSpec
        {
            get { return _gearLubricantDimSpec; }
            set
            {
                SetProperty(ref _gearLubricantDimSpec, value);
            }
        }

        /// <summary>
        /// Leaves early when the index is unchanged. Otherwise it forwards ValueList[index] only if
        /// the spec is available, the index is not negative and the controller exists. Example:
        /// index 2 sends ValueList[2]. Because the Update methods also set this property, a refresh
        /// that moves the index forwards the value too.
        /// </summary>
        public int SelectedPoleSpeedFrequencyIndex
        {
            get { return _selectedPoleSpeedFrequencyIndex; }
            set
            {
                if (!SetProperty(ref _selectedPoleSpeedFrequencyIndex, value))
                {
                    return;
                }
                if (PoleSpeedFrequencyDimSpec.IsAvailable &&
                    value >= 0 && _dimSpecsController != null)
                {
                    _dimSpecsController.SetPoleSpeedFrequencySelection(PoleSpeedFrequencyDimSpec.ValueList[_selectedPoleSpeedFrequencyIndex]);
                }
            }
        }

        /// <summary>
        /// Follows the same rules as the pole-speed index, but the value goes to
        /// SetRequiredWinding.
        /// </summary>
        public int SelectedVoltageConnectionIndex
        {
            get { return _selectedVoltageConnectionIndex; }
            set
            {
                if (!SetProperty(ref _selectedVoltageConnectionIndex, value))
                {
                    return;
                }
                if (VoltageConnectionDimSpec.IsAvailable
                && value >= 0 && _dimSpecsController != null)
                {
                    _dimSpecsController.SetRequiredWinding(VoltageConnectionDimSpec.ValueList[_selectedVoltageConnectionIndex]);
                }
            }
        }

        /// <summary>
        /// Follows the same rules as the pole-speed index, but the value goes to
        /// SetRequiredEnergyEfficiency.
        /// </summary>
        public int SelectedEfficiencyClassIndex
        {
            get { return _selectedEfficiencyClassIndex; }
            set
            {
                if (!SetProperty(ref _selectedEfficiencyClassIndex, value))
                {
                    return;
                }
                if (EfficiencyClassDimSpec.IsAvailable
                && value >= 0 && _dimSpecsController != null)
                {
                    _dimSpecsController.SetRequiredEnergyEfficiency(EfficiencyClassDimSpec.ValueList[_selectedEfficiencyClassIndex]);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the other indices, except that only the -1 not-found result
        /// is excluded before ValueList is indexed.
        /// </summary>
        public int SelectedDaisyChainSupplyIndex
        {
            get { return _selectedDaisyChainSupplyIndex; }
            set
            {
                if (!SetProperty(ref _selectedDaisyChainSupplyIndex, value))
                {
                    return;
                }
                if (DaisyChainSupplyDimSpec.IsAvailable
                    && _selectedDaisyChainSupplyIndex != -1 && _dimSpecsController != null)
                {
                    _dimSpecsController.SetDaisyChainSupply(DaisyChainSupplyDimSpec.ValueList[_selectedDaisyChainSupplyIndex]);
                }
            }
        }

        /// <summary>
        /// Follows the same rules as the pole-speed index, but the value goes to
        /// SetRequiredGearLubricant.
        /// </summary>
        public int SelectedGearLubricantIndex
        {
            get { return _selectedGearLubricantIndex; }
            set
            {
                if (!SetProperty(ref _selectedGearLubricantIndex, value))
                {
                    return;
                }
                if (GearLubricantDimSpec.IsAvailable
                    && value >= 0 && _dimSpecsController != null)
                {
                    _dimSpecsController.SetRequiredGearLubricant(GearLubricantDimSpec.ValueList[_selectedGearLubricantIndex]);
                }
            }
        }

        public ObservableCollection<string> AssumedOrSelectedMotorCableLengthTextValueList
        {
            get { return _assumedOrSelectedMotorCableLengthTextValueList; }
            set
            {
                SetProperty(ref _assumedOrSelectedMotorCableLengthTextValueList, value);
            }
        }

        /// <summary>
        /// Forwards only when the index changed, is not -1 and no controller update is running. The
        /// index is mapped through the numeric list: with texts ["5.00 m", "10.0 m"], index 1 sends
        /// the second stored length.
        /// </summary>
        public int SelectedAssumedOrSelectedMotorCableLengthIndex
        {
            get { return _selectedAssumedOrSelectedMotorCableLengthIndex; }
            set
            {
                if (SetProperty(ref _selectedAssumedOrSelectedMotorCableLengthIndex, value) && value != -1)
                {
                    if (!UpdateIsRunning)
                    {
                        _dimSpecsController.SetAssumedMotorCableLength(_assumedOrSelectedMotorCableLengthValueList[_selectedAssumedOrSelectedMotorCableLengthIndex]);
                    }
                }
            }
        }

        /// <summary>
        /// Controls whether the cable-length choice appears at all, as reported by the controller.
        /// </summary>
        public bool AssumedOrSelectedMotorCableLengthIsAvailable
        {
            get { return _assumedOrSelectedMotorCableLengthIsAvailable; }
            set { SetProperty(ref _assumedOrSelectedMotorCableLengthIsAvailable, value); }
        }

        /// <summary>
        /// Controls whether the cable-length choice can be edited while it is shown.
        /// </summary>
        public bool AssumedOrSelectedMotoCableLengthIsEnabled
        {
            get { return _assumedOrSelectedMotoCableLengthIsEnabled; }
            set { SetProperty(ref _assumedOrSelectedMotoCableLengthIsEnabled, value); }
        }

        #endregion

        #region Interface IViewModel

        /// <summary>
        /// Clears and nulls every provider first, even when the controller was never created, so
        /// the next update builds fresh providers from null. Calling it without Initialize only
        /// clears the providers.
        /// </summary>
        public void Deinitialize()
        {
            TemperatureClassDimSpecProvider?.Clear();
            TemperatureClassDimSpecProvider = null;
            SpeedRangeDimSpecProvider?.Clear();
            SpeedRangeDimSpecProvider = null;
            OptimizedForDimSpecProvider?.Clear();
            OptimizedForDimSpecProvider = null;
            InverterMountingDimSpecProvider?.Clear();
            InverterMountingDimSpecProvider = null;
            PulseFrequencyDimSpecProvider?.Clear();
            PulseFrequencyDimSpecProvider = null;
            InertiaClassDimSpecProvider?.Clear();
            InertiaClassDimSpecProvider = null;
            RatedSpeedDimSpecProvider?.Clear();
            RatedSpeedDimSpecProvider = null;
            CoolingMethodDimSpecProvider?.Clear();
            CoolingMethodDimSpecProvider = null;
            ControlModeDimSpecProvider?.Clear();
            ControlModeDimSpecProvider = null;
            GearBoxRatingDimSpecProvider?.Clear();
            GearBoxRatingDimSpecProvider = null;
            if (_dimSpecsController == null)
            {
                return;
            }
            // Unsubscribes before the controller's own Deinitialize, so events raised during
            // teardown no longer reach this view model.
            _dimSpecsController.DimSpecsInformationChanged -= OnDimSpecsInformationChanged;
            _dimSpecsController.InertiaRatioLimitChanged -= OnInertiaRatioLimitChanged;
            _dimSpecsController.AssumedOrSelectedMotorCableLengthChanged -= OnAssumedOrSelectedMotorCableLengthChanged;
            _dimSpecsController.Deinitialize();
            _dimSpecsController = null;
        }

        /// <summary>
        /// Creates the controller from the stored dependencies, with the current culture and the
        /// two factories from the auxiliary-interfaces factory.
        /// </summary>
        public void Initialize()
        {
            _dimSpecsController = new DimSpecsController(_axis,
                _changeObserver,
                _auxiliaryInterfacesFactory.AxisDataForMotorFactory,
                _cuNewUpdateArticleControllerFactory,
                _updateArticleModal,
                _globalization.GetCurrentCulture(),
                _dimSpecDataProvider,_popupService,
                FeatureToggleState,
                _auxiliaryInterfacesFactory.SelectedPowerCableInfoProviderFactory);
            // Subscribes before controller.Initialize, so information published while the
            // controller starts is already received.
            _dimSpecsController.DimSpecsInformationChanged += OnDimSpecsInformationChanged;
            _dimSpecsController.InertiaRatioLimitChanged += OnInertiaRatioLimitChanged;
            _dimSpecsController.AssumedOrSelectedMotorCableLengthChanged += OnAssumedOrSelectedMotorCableLengthChanged;
            _dimSpecsController.Initialize();
            // The command can always run; see OnGearBoxPropertiesCommandCanExecute.
            GearBoxSettingCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<object>(OnGearBoxPropertiesCommandExecute, OnGearBoxPropertiesCommandCanExecute);

            // Sets the limit after the controller exists, because the InertiaRatioLimit setter
            // calls the controller when the value changes.
            var inertiaRatioLimit = _dimSpecsController.GetInertiaRatioLimit();
            InertiaRatioLimit = new NumericInputValue(inertiaRatioLimit, default(UnitGroupId), 0.01, 10000, false);
            // The modal is initialized last, with the axis, the current culture and two false
            // flags.
            _updateArticleModal.Initialize(_axis, _globalization.GetCurrentCulture(), false, false);
        }
        #endregion

        #region DimSpecs validation events

        /// <summary>
        /// Copies the controller's current information into every bound property.
        /// </summary>
        private void OnDimSpecsInformationChanged(object sender, EventArgs e)
        {
            // Blocks cable-length and brake write-back while values come from the controller; it
            // is reset at the end even when the information is null.
            UpdateIsRunning = true;
            DimSpecsInformation dimSpecsInformation = _dimSpecsController.DimSpecsInformation;
            // With null information, nothing but the flag is touched.
            if (dimSpecsInformation != null)
            {
                UpdatePoleSpeedFrequency(dimSpecsInformation);
                UpdateVoltageConnection(dimSpecsInformation);
                UpdateEfficiencyClass(dimSpecsInformation);
                UpdateDaisyChainSupply(dimSpecsInformation);
                UpdateGearLubricant(dimSpecsInformation);
                // IsBrakeRequired is assigned before DynamicBrakeCheckVisible, because that
                // visibility is computed from it.
                IsBrakeRequired = dimSpecsInformation.IsBrakeRequired.GetValueOrDefault();
                IsBrakeVisible = dimSpecsInformation.IsBrakeEnabled;
                DynamicBrakeCheckSelected = dimSpecsInformation.DynamicBrakeCheckSelected.GetValueOrDefault();
                DynamicBrakeCheckVisible = IsBrakeRequired && _dimSpecsController.GetDynamicBrakeCheckAvailable();
                // The existing provider is passed in, so the factory can update it instead of
                // replacing it; the selector turns each enum value into its text id.
                TemperatureClassDimSpecProvider = SingleSelectWithPersistenceProviderFactory.CreateOrUpdateSingleSelectDimSpecProvider<TemperatureClass>(dimSpecsInformation.TemperatureClassDimSpec, e => e.GetTextId(), TemperatureClassDimSpecProvider);
                SpeedRangeDimSpecProvider = SingleSelectWithPersistenceProviderFactory.CreateOrUpdateSingleSelectDimSpecProvider<SpeedRange>(dimSpecsInformation.SpeedRangeDimSpec, e => e.GetTextId(), SpeedRangeDimSpecProvider);
                OptimizedForDimSpecProvider = SingleSelectWithPersistenceProviderFactory.CreateOrUpdateSingleSelectDimSpecProvider<OptimizedFor>(dimSpecsInformation.OptimizedForDimSpec, e => e.GetTextId(), OptimizedForDimSpecProvider);
                InverterMountingDimSpecProvider = SingleSelectWithPersistenceProviderFactory.CreateOrUpdateSingleSelectDimSpecProvider<InverterMounting>(dimSpecsInformation.InverterMountingDimSpec, e => e.GetTextId(), InverterMountingDimSpecProvider);
                PulseFrequencyDimSpecProvider = SingleSelectWithPersistenceProviderFactory.CreateOrUpdateSingleSelectDimSpecProvider<PulseFrequency>(dimSpecsInformation.PulseFrequencyDimSpec, e => e.GetTextId(), PulseFrequencyDimSpecProvider);
                // Multi-select providers also get the text id used for the "Any" choice and the
                // separator for joined texts.
                InertiaClassDimSpecProvider = MultiSelectWithPersistenceProviderFactory.CreateOrUpdateMultiSelectDimSpecProvider(dimSpecsInformation.InertiaClassDimSpec, e => e.GetTextId(), InertiaClass.Any.GetTextId(), SeparatorForMultiSelect, InertiaClassDimSpecProvider);
                RatedSpeedDimSpecProvider = MultiSelectWithPersistenceProviderFactory.CreateOrUpdateMultiSelectDimSpecProvider(dimSpecsInformation.RatedSpeedDimSpec, e => e.GetTextId(), RatedSpeed.Any.GetTextId(), SeparatorForMultiSelect, RatedSpeedDimSpecProvider);
                // Cooling method has no Any text id; a fixed placeholder string is passed in its
                // place.
                CoolingMethodDimSpecProvider = MultiSelectWithPersistenceProviderFactory.CreateOrUpdateMultiSelectDimSpecProvider(dimSpecsInformation.CoolingMethodDimSpec, e => e.GetTextId(), "<Any is not available>", SeparatorForMultiSelect, CoolingMethodDimSpecProvider);
                // Read after the rated-speed provider is refreshed.
                ShowInfoIconForRatedSpeed = _dimSpecsController.ShowInfoIconForRatedSpeed;
                ControlModeDimSpecProvider = SingleSelectWithPersistenceProviderFactory.CreateOrUpdateSingleSelectDimSpecProvider<ControlMode>(dimSpecsInformation.ControlModeDimSpec, e => e.GetTextId(), ControlModeDimSpecProvider);
                GearBoxRatingDimSpecProvider = SingleSelectWithPersistenceProviderFactory.CreateOrUpdateSingleSelectDimSpecProvider<GearBoxRating>(dimSpecsInformation.GearBoxRatingDimSpec, e => e.GetTextId(), GearBoxRatingDimSpecProvider);
                IsGearboxSettingsAvailable = _dimSpecsController.IsGearboxSettingsAvailable;
                FullMountingPosition = _dimSpecsController.GetFullMountingPosition();
                GearboxTypeShortName = _dimSpecsController.GetGearboxTypeShortName();
                // The warning limit shows in column 2 only when the axis is not a drive system.
                ShowInertiaRatioWarningLimitInColumn2 = !_dimSpecsController.GetIsDriveSystem();
                // The cable-length dropdown is refreshed last, with the same update flag still
                // set.
                UpdateExtraLowVoltage();
            }
            UpdateIsRunning = false;
        }

        /// <summary>
        /// Rebuilds the cable-length dropdown from the controller. The tuple from
        /// GetAssumedOrSelectedMotorCableLength holds the length in Item1 and, in Item2, whether it
        /// is assumed; Item2 sets the number format for every entry.
        /// </summary>
        private void UpdateExtraLowVoltage()
        {
            // This selection is relevant when feeding with extra low voltage, since then cables are not needed
            AssumedOrSelectedMotorCableLengthIsAvailable = _dimSpecsController.GetAssumedOrSelectedMotorCableLengthIsAvailable();
            // Sets whether the user may change the length, separately from whether it is shown.
            AssumedOrSelectedMotoCableLengthIsEnabled =_dimSpecsController.GetAssumedOrSelectedMotorCableLengthCanBeChanged();

            // Update the available alternatives in the dropdown
            _assumedOrSelectedMotorCableLengthValueList = _dimSpecsController.GetAssumedOrSelectedMotorCableLengthValueList().ToList();

            // Update the selected alternative
            var assumedOrSelectedMotorCableLength = _dimSpecsController.GetAssumedOrSelectedMotorCableLength();
            // A new collection replaces the old one here, unlike the other lists, which
            // UpdateCollectionIfNeeded edits in place.
            AssumedOrSelectedMotorCableLengthTextValueList = new ObservableCollection<string>();
            foreach (var length in _assumedOrSelectedMotorCableLengthValueList)
            {
                AssumedOrSelectedMotorCableLengthTextValueList.Add(GetAssumedOrSelectedMotorCableLengthText(length, assumedOrSelectedMotorCableLength.Item2));
            }
            var selectedAssumedMotoCableLengthString = GetAssumedOrSelectedMotorCableLengthText(assumedOrSelectedMotorCableLength.Item1, assumedOrSelectedMotorCableLength.Item2);
            // Writes the backing field and raises the notification by hand, so the setter is
            // skipped and the value just read is not sent back. A match depends on identical
            // formatting; for example, an assumed 7.5 is "7.50 m" both here and in the list. It is
            // -1 when absent.
            _selectedAssumedOrSelectedMotorCableLengthIndex = AssumedOrSelectedMotorCableLengthTextValueList.IndexOf(selectedAssumedMotoCableLengthString);
            OnPropertyChanged(nameof(SelectedAssumedOrSelectedMotorCableLengthIndex));
        }
        /// <summary>
        /// Assumed lengths below 10 get two decimals and the rest one decimal; selected lengths
        /// always get two. Examples: (7.5, true) gives "7.50 m", (25, true) gives "25.0 m", (25,
        /// false) gives "25.00 m". The current culture formats the numbers.
        /// </summary>
        private static string GetAssumedOrSelectedMotorCableLengthText(double length, bool isAssumed)
        {
            if (isAssumed)
            {
                // Uses the significance comparer from the Sizer library rather than a plain
                // less-than.
                if (Siemens.Sizer.Significance.Compare.Double.IsLower(length, 10))
                {
                    return length.ToString("0.00") + " m";
                }
                else
                {
                    return length.ToString("0.0") + " m";
                }
            }
            else
            {
                return length.ToString("0.00") + " m";
            }
        }

        /// <summary>
        /// Takes the spec, builds its text ids in ValueList order, syncs the bound list in place,
        /// and then sets the index through the public setter. The setter forwards the value to the
        /// controller if the index moved. The spec is not checked for null here.
        /// </summary>
        private void UpdateVoltageConnection(DimSpecsInformation dimSpecsInformation)
        {
            VoltageConnectionDimSpec = dimSpecsInformation.VoltageConnectionDimSpec;
            var voltageConnectionStringList = new ObservableCollection<string>();
            foreach (WindingsSelection windingsSelection in VoltageConnectionDimSpec.ValueList)
            {
                voltageConnectionStringList.Add(windingsSelection.GetTextId());
            }

            UpdateCollectionIfNeeded(VoltageConnectionList, voltageConnectionStringList);

            SelectedVoltageConnectionIndex = VoltageConnectionList.IndexOf(VoltageConnectionDimSpec.Value.GetTextId());
        }

        /// <summary>
        /// Uses the same pattern for the pole-speed, frequency selection.
        /// </summary>
        private void UpdatePoleSpeedFrequency(DimSpecsInformation dimSpecsInformation)
        {
            PoleSpeedFrequencyDimSpec = dimSpecsInformation.PoleSpeedFrequencyDimSpec;
            var poleSpeedFrequencyStringList = new ObservableCollection<string>();
            foreach (var frequency in PoleSpeedFrequencyDimSpec.ValueList)
            {
                poleSpeedFrequencyStringList.Add(frequency.GetTextId());
            }

            UpdateCollectionIfNeeded(PoleSpeedFrequencyList, poleSpeedFrequencyStringList);

            SelectedPoleSpeedFrequencyIndex = PoleSpeedFrequencyList.IndexOf(PoleSpeedFrequencyDimSpec.Value.GetTextId());
        }

        /// <summary>
        /// Uses the same pattern for the efficiency class.
        /// </summary>
        private void UpdateEfficiencyClass(DimSpecsInformation dimSpecsInformation)
        {
            EfficiencyClassDimSpec = dimSpecsInformation.EfficiencyClassDimSpec;
            var efficiencyClassStringList = new ObservableCollection<string>();
            foreach (var efficiencyClass in EfficiencyClassDimSpec.ValueList)
            {
                efficiencyClassStringList.Add(efficiencyClass.GetTextId());
            }

            UpdateCollectionIfNeeded(EfficiencyClassList, efficiencyClassStringList);

            SelectedEfficiencyClassIndex = EfficiencyClassList.IndexOf(EfficiencyClassDimSpec.Value.GetTextId());
        }

        /// <summary>
        /// Uses the same pattern for the gear lubricant; the loop variable name is reused from the
        /// efficiency-class code.
        /// </summary>
        private void UpdateGearLubricant(DimSpecsInformation dimSpecsInformation)
        {
            GearLubricantDimSpec = dimSpecsInformation.GearLubricantDimSpec;
            var gearLubricantStringList = new ObservableCollection<string>();
            foreach (var efficiencyClass in GearLubricantDimSpec.ValueList)
            {
                gearLubricantStringList.Add(efficiencyClass.GetTextId());
            }

            UpdateCollectionIfNeeded(GearLubricantList, gearLubricantStringList);

            SelectedGearLubricantIndex = GearLubricantList.IndexOf(GearLubricantDimSpec.Value.GetTextId());
        }

        /// <summary>
        /// This spec may be null. In that case the list and the selected index keep their previous
        /// values, while the spec property becomes null.
        /// </summary>
        private void UpdateDaisyChainSupply(DimSpecsInformation dimSpecsInformation)
        {
            DaisyChainSupplyDimSpec = dimSpecsInformation.DaisyChainDimSpec;
            if (DaisyChainSupplyDimSpec != null)
            {
                var daisyChainSupplyStringList = new ObservableCollection<string>();
                foreach (DaisyChain daisyChain in DaisyChainSupplyDimSpec.ValueList)
                {
                    daisyChainSupplyStringList.Add(daisyChain.GetTextId());
                }

                UpdateCollectionIfNeeded(DaisyChainSupplyList, daisyChainSupplyStringList);

                SelectedDaisyChainSupplyIndex = DaisyChainSupplyList.IndexOf(DaisyChainSupplyDimSpec.Value.GetTextId());
            }
        }

        /// <summary>
        /// Keeps the same collection instance so existing bindings stay attached. It first compares
        /// the counts, then the items one by one, and changes nothing when all match.
        /// </summary>
        private void UpdateCollectionIfNeeded(ObservableCollection<string> collection, ObservableCollection<string> newValueList)
        {
            var updateNeeded = collection.Count != newValueList.Count;
            if (!updateNeeded)
            {
                // The loop goes on after the first mismatch; this only costs time, and the result
                // is the same.
                for (var i = 0; i < newValueList.Count; i++)
                {
                    if (newValueList[i] != collection[i])
                    {
                        updateNeeded = true;
                    }
                }
            }
            // Trims from the end, overwrites what is left in place, then appends. Example: old
            // [A,B,C] and new [A,D] become [A,B] after removing C, then [A,D]. Old [A] and new
            // [A,B,C] overwrite A and then add B and C.
            if (updateNeeded)
            {
                var countExisting = collection.Count;
                var countNew = newValueList.Count;
                // remove items by reverse order (when the new item count is smaller) to avoid unnecessary SelectionChanged calls
                if (countNew < countExisting)
                {
                    while (countNew < collection.Count)
                    {
                        collection.RemoveAt(collection.Count - 1);
                    }
                }
                for (var i = 0; i < newValueList.Count; i++)
                {
                    if (i < collection.Count)
                    {
                        collection[i] = newValueList[i];
                    }
                    else
                    {
                        collection.Add(newValueList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the value with the same range as Initialize; the setter sends it back to the
        /// controller if SetProperty sees a change.
        /// </summary>
        private void OnInertiaRatioLimitChanged(object sender, EventArgs a)
        {
            InertiaRatioLimit = new NumericInputValue(_dimSpecsController.InertiaRatioLimit, default(UnitGroupId), 0.01, 10000, false);
        }

        /// <summary>
        /// Only the cable-length dropdown is refreshed, not the full specification set.
        /// </summary>
        private void OnAssumedOrSelectedMotorCableLengthChanged(object sender, EventArgs e)
        {
            UpdateExtraLowVoltage();
        }

        /// <summary>
        /// Builds a new gearbox view model for the motor of this axis and initializes it. The
        /// popup's OK, Cancel and Close commands are its own. If the popup service is null, nothing
        /// is shown, but the view model is still deinitialized afterwards.
        /// </summary>
        private void OnGearBoxPropertiesCommandExecute(object obj)
        {
            _gearBoxPropertiesViewModel = new GearBoxPropertiesViewModel(_axis.GetMotor(), _axis, _globalization, _updateArticleModal, _changeObserver, _createLoadCycleService, _createLoadCycleStateControllerStrategyFactory, _logger);
            _gearBoxPropertiesViewModel.Initialize();
            var sizerPopupDefinition = new SizerPopupDefinition
            {
                Content = _gearBoxPropertiesViewModel,
                TitleTextId = "ID_GearboxProperties",
                OkCommand = _gearBoxPropertiesViewModel.OkCommand,
                CancelCommand = _gearBoxPropertiesViewModel.CancelCommand,
                Buttons = SizerPopupFooterButtons.OkCancel,
                Size = SizerPopUpSize.Small,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                CloseCommand = _gearBoxPropertiesViewModel.CancelCommand
            };
            _popupService?.ShowModal(sizerPopupDefinition);
            _gearBoxPropertiesViewModel.Deinitialize();
        }
        /// <summary>
        /// Lets the gearbox command run in every state.
        /// </summary>
        private bool OnGearBoxPropertiesCommandCanExecute(object arg)
        {
            return true;
        }
        public MultiSelectWithPersistenceProvider<InertiaClass> InertiaClassDimSpecProvider
        {
            get { return _inertiaClassDimSpecProvider; }
            set { SetProperty(ref _inertiaClassDimSpecProvider, value); }
        }


        public MultiSelectWithPersistenceProvider<RatedSpeed> RatedSpeedDimSpecProvider
        {
            get { return _ratedSpeedDimSpecProvider; }
            set { SetProperty(ref _ratedSpeedDimSpecProvider, value); }
        }

        public bool ShowInfoIconForRatedSpeed
        {
            get { return _showInfoIconForRatedSpeed; }
            set { SetProperty(ref _showInfoIconForRatedSpeed, value); }
        }

        public MultiSelectWithPersistenceProvider<CoolingMethod> CoolingMethodDimSpecProvider
        {
            get { return _coolingMethodDimSpecProvider; }
            set { SetProperty(ref _coolingMethodDimSpecProvider, value); }
        }
        public SingleSelectWithPersistenceProvider<ControlMode> ControlModeDimSpecProvider
        {
            get { return _controlModeDimSpecProvider; }
            set { SetProperty(ref _controlModeDimSpecProvider, value); }
        }

        /// <summary>
        /// A change is passed to the controller through SetBrakeRequiredDimSpec, unless a
        /// controller update is running.
        /// </summary>
        public bool IsBrakeRequired
        {
            get { return _isBrakeRequired; }
            set
            {
                if (SetProperty(ref _isBrakeRequired, value))
                {
                    SetBrakeRequiredDimSpec();
                }
            }
        }

        public bool IsBrakeVisible
        {
            get { return _isBrakeVisible; }
            set { SetProperty(ref _isBrakeVisible, value); }
        }

        /// <summary>
        /// A change in this flag is forwarded the same way as IsBrakeRequired.
        /// </summary>
        public bool DynamicBrakeCheckSelected
        {
            get { return _dynamicBrakeCheckSelected; }
            set
            {
                if (SetProperty(ref _dynamicBrakeCheckSelected, value))
                {
                    SetBrakeRequiredDimSpec();
                }
            }
        }

        /// <summary>
        /// A change in visibility also triggers forwarding the brake flags.
        /// </summary>
        public bool DynamicBrakeCheckVisible
        {
            get { return _dynamicBrakeCheckVisible; }
            set
            {
                if (SetProperty(ref _dynamicBrakeCheckVisible, value))
                {
                    SetBrakeRequiredDimSpec();
                }
            }
        }
        /// <summary>
        /// Returns without action while the controller is pushing values, so the values it just
        /// published are not echoed back to it.
        /// </summary>
        private void SetBrakeRequiredDimSpec()
        {
            if (UpdateIsRunning)
            {
                return;
            }
            var flags = IsBrakeRequired;
            var brakeRequired = Shared.Motor.DomainModel.Enums.BrakeRequiredExtensionMethods.GetBrakeRequiredEnumFromFlags(flags, DynamicBrakeCheckSelected);
            // Sends the current brake-required and dynamic-check flags to the controller together.
            _dimSpecsController.SetBrakeRequired(_isBrakeRequired, _dynamicBrakeCheckSelected);
        }
        /// <summary>
        /// True only while OnDimSpecsInformationChanged runs; UpdateExtraLowVoltage still sees it
        /// set when it runs from there.
        /// </summary>
        private bool UpdateIsRunning { get; set; }

        public bool ShowInertiaRatioWarningLimitInColumn2
        {
            get { return _showInertiaRatioWarningLimitInColumn2; }
            set { SetProperty(ref _showInertiaRatioWarningLimitInColumn2, value); }
        }

        public SingleSelectWithPersistenceProvider<TemperatureClass> TemperatureClassDimSpecProvider
        {
            get { return _temperatureClassDimSpecProvider; }
            set { SetProperty(ref _temperatureClassDimSpecProvider, value); }
        }

        public SingleSelectWithPersistenceProvider<SpeedRange> SpeedRangeDimSpecProvider
        {
            get { return _speedRangeDimSpecProvider; }
            set { SetProperty(ref _speedRangeDimSpecProvider, value); }
        }

        public SingleSelectWithPersistenceProvider<OptimizedFor> OptimizedForDimSpecProvider
        {
            get { return _optimizedForDimSpecProvider; }
            set { SetProperty(ref _optimizedForDimSpecProvider, value); }
        }

        public SingleSelectWithPersistenceProvider<InverterMounting> InverterMountingDimSpecProvider
        {
            get { return _inverterMountingDimSpecProvider; }
            set { SetProperty(ref _inverterMountingDimSpecProvider, value); }
        }

        public SingleSelectWithPersistenceProvider<PulseFrequency> PulseFrequencyDimSpecProvider
        {
            get { return _pulseFrequencyDimSpecProvider; }
            set { SetProperty(ref _pulseFrequencyDimSpecProvider, value); }
        }

        public SingleSelectWithPersistenceProvider<GearBoxRating> GearBoxRatingDimSpecProvider
        {
            get { return _gearBoxRatingDimSpecProvider; }
            set { SetProperty(ref _gearBoxRatingDimSpecProvider, value); }
        }
        #endregion
        /// <summary>
        /// Passed on to the controller when Initialize creates it.
        /// </summary>
        public IFeatureToggleState FeatureToggleState { get; }
        /// <summary>
        /// Created once in the constructor and reused on every information change.
        /// </summary>
        private SingleSelectWithPersistenceProviderFactory SingleSelectWithPersistenceProviderFactory { get; }
        private MultiSelectWithPersistenceProviderFactory MultiSelectWithPersistenceProviderFactory { get; }
    }
}
