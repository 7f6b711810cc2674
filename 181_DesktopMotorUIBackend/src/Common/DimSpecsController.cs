/*
 * Builds the dimensioning-specification view state for one axis's motor and writes the user's
 * choices back to the motor or axis. Initialize fetches the motor adapter, prepares the data
 * provider and registers for motor and axis notifications. Every notification then runs
 * UpdateDimSpecs, which reads the current motor and portfolio settings, builds one dim spec per
 * attribute and raises change events only when a value actually differs. The setters write
 * straight to the motor adapter. Several of them first run an update-article modal between
 * Initialize and Deinitialize, and the articles it returns are passed along with the new value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Attributes;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.DimensionSpecification;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Motor.UI.Backend.Interfaces;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;
using Desktop.Motor.Infrastructure.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.UpdateArticles;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Factories.Interfaces;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.Infrastructure.UpdateArticles;

namespace Desktop.Motor.UI.Backend.Common;

public partial class DimSpecsController : IController, IChangeNotifiable
{
    #region Properties

    public IFeatureToggleState FeatureToggleState { get; }
    
    /// <summary>
    /// Re-evaluated on every read from the current portfolio gearbox, so it is never cached and
    /// never raises a change event of its own.
    /// </summary>
    public bool IsGearboxSettingsAvailable =>
        MotorDimensioningSpecifications.IsAvailable_GearboxSettings(_axis.GetPortfolioSettings().GetGearBoxForPortfolio());
    /// <summary>
    /// The Binding attribute ties this snapshot to DimSpecsInformationChanged. It stays null until
    /// the first UpdateDimSpecs run, which always assigns it.
    /// </summary>
    [Binding(nameof(DimSpecsInformationChanged))]
    public DimSpecsInformation DimSpecsInformation { get; private set; }
    
    /// <summary>
    /// Holds the last limit that UpdateDimSpecs read from the motor. UpdateDimSpecs compares the
    /// freshly read value against it to decide whether to raise InertiaRatioLimitChanged.
    /// </summary>
    public SZDouble? InertiaRatioLimit { get; set; }
    /// <summary>
    /// True only when the rated-speed spec reports IsAvailable as exactly true, so null counts as
    /// false, and the portfolio gearbox is a planetary direct gearbox motor. It reads
    /// DimSpecsInformation, so it needs at least one UpdateDimSpecs run first.
    /// </summary>
    [Binding(nameof(InertiaRatioLimitChanged))]
    public bool ShowInfoIconForRatedSpeed => DimSpecsInformation.RatedSpeedDimSpec.IsAvailable == true &&
                                             _axis.GetPortfolioSettings().GetGearBoxForPortfolio()
                                                 .MotorTypeIsPlanetaryDirectGearBoxMotor;

    #endregion

    #region Events

    public event EventHandler? DimSpecsInformationChanged;
    public event EventHandler? InertiaRatioLimitChanged;
    /// <summary>
    /// Raised from UpdateDimSpecs when either the cable length or its can-be-changed flag differs
    /// from the cached pair.
    /// </summary>
    public event EventHandler? AssumedOrSelectedMotorCableLengthChanged;

    #endregion

    #region Notifications, Initialize, Deinitialize

    /// <summary>
    /// Notification ids are stored as ints because they are handed to the change observer as int
    /// sets. This set is registered against the motor id and the next one against the axis id.
    /// </summary>
    private readonly HashSet<int> _motorNotifications = new()
    {
        (int)MotorNotifications.DimensioningSpecificationsChanged
    };

    private readonly HashSet<int> _axisNotifications = new()
    {
        (int)AxisNotifications.MotorSeriesChanged,
        (int)AxisNotifications.FreqConvPortfolioSelected,
        (int)AxisNotifications.InverterIdChanged,
    };

    /// <summary>
    /// The set of notifications is not inspected: any notification from either registration
    /// triggers a full rebuild.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        UpdateDimSpecs();
    }

    /// <summary>
    /// Removes every registration this controller made, so no further Notify calls arrive.
    /// </summary>
    public void Deinitialize()
    {
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// The motor adapter is fetched here rather than in the constructor, so every method that uses
    /// _motorAdapter needs Initialize to have run first.
    /// </summary>
    public void Initialize()
    {
        _motorAdapter = _axis?.GetMotor();

        // The data provider is initialized with the axis id before the first UpdateDimSpecs
        // queries it for available values.
        _dimSpecDataProvider.Initialize(_axis?.Id);

        // Registration is skipped for a null motor or axis, and that source then sends no
        // notifications.
        if (_motorAdapter != null)
        {
            _changeObserver.Register(this, _motorAdapter.Id, _motorNotifications);
        }

        if (_axis != null)
        {
            _changeObserver.Register(this, _axis.Id, _axisNotifications);
        }

        // Builds the first snapshot immediately, so the bound properties have values before any
        // notification arrives.
        UpdateDimSpecs();
    }

    #endregion

    /// <summary>
    /// Fixed candidate value lists for the selection dim specs, each held as a readonly field for
    /// the controller's lifetime.
    /// </summary>
    private readonly List<CoolingMethod> _coolingMethods =
    [
        CoolingMethod.NaturalCooling, CoolingMethod.SelfVentilated, CoolingMethod.ForceVentilated, CoolingMethod.WaterCooling,
        CoolingMethod.OpenCircuitVentilation, CoolingMethod.UNKNOWN
    ];

    private readonly List<OptimizedFor> _optimizedForList = [OptimizedFor.Performance, OptimizedFor.EnergyEfficiency];


    /// <summary>
    /// The control-mode spec intersects the supported modes with this list when the vector-control
    /// limit applies.
    /// </summary>
    private readonly List<ControlMode> _controlModeList =
        [ControlMode.Vector, ControlMode.V_f, ControlMode.Servo];


    private readonly List<TemperatureClass> _temperatureClassList =
    [
        TemperatureClass.B80K,
        TemperatureClass.F105K
    ];

    private readonly List<SpeedRange> _speedRangesList =
    [
        SpeedRange.Any,
        SpeedRange.OneToFive,
        SpeedRange.OneToTen,
        SpeedRange.OneToEightPointSeven
    ];

    private readonly List<InverterMounting> _inverterMountingsList =
        [InverterMounting.MotorMounted, InverterMounting.ControlCabinet];

    private readonly List<PulseFrequency> _pulseFrequenciesList =
    [
        PulseFrequency.Pulse_2kHz,
        PulseFrequency.Pulse_4kHz,
        PulseFrequency.Pulse_6kHz,
        PulseFrequency.Pulse_8kHz,
        PulseFrequency.Pulse_10kHz,
        PulseFrequency.Pulse_12kHz,
        PulseFrequency.Pulse_14kHz,
        PulseFrequency.Pulse_16kHz
    ];

    /// <summary>
    /// Passed as the full choice list to the daisy-chain spec whenever that spec is available.
    /// </summary>
    private readonly List<DaisyChain> _daisyChainSupplyList = [DaisyChain.No, DaisyChain.Yes];

    private readonly IReadOnlyList<InertiaClass> _inertiaClassesList =
        [InertiaClass.Any, InertiaClass.HighDynamicLowInertia, InertiaClass.Compact, InertiaClass.HighInertia];

    private readonly IReadOnlyList<RatedSpeed> _ratedSpeedList = [
        RatedSpeed.Any,
        RatedSpeed.Rpm750,
        RatedSpeed.Rpm1000,
        RatedSpeed.Rpm1500,
        RatedSpeed.Rpm2000,
        RatedSpeed.Rpm3000,
        RatedSpeed.Rpm4500,
        RatedSpeed.Rpm6000
    ];

    private readonly List<GearBoxRating> _gearboxRatingList = [GearBoxRating.EnduranceStrength, GearBoxRating.FatigueStrength];
    /// <summary>
    /// Offered by GetAssumedOrSelectedMotorCableLengthValueList only while the length can be
    /// changed manually.
    /// </summary>
    private readonly IReadOnlyList<double> _selectableAssumedMotorCableLengthValueList = [0.5, 1.0, 1.5, 3.0, 5.0, 10.0];

    /// <summary>
    /// No real length equals -1.0, so the first UpdateDimSpecs always finds a difference. It then
    /// caches the real value together with _assumedOrSelectedMotorCableLengthCanBeChanged.
    /// </summary>
    private double _assumedOrSelectedMotorCableLength = -1.0; //to initiate change event
    private bool _assumedOrSelectedMotorCableLengthCanBeChanged;
    private readonly ISizerPluginPopUpService _popUpService;
    private readonly ISelectedPowerCableInfoProviderFactory _selectedPowerCableInfoProviderFactory;
    /// <summary>
    /// Not readonly because Initialize assigns it after construction.
    /// </summary>
    private IMotor _motorAdapter;
    private readonly IAxis _axis;
    private readonly IChangeObserver _changeObserver;
    private readonly IUpdateArticleModal _updateArticleModal;
    private readonly IAxisDataForMotorFactory _axisDataForMotorFactory;
    private readonly ICuNewUpdateArticleControllerFactory _cuNewUpdateArticleControllerFactory;
    private readonly IDimSpecDataProvider _dimSpecDataProvider;
    private readonly CultureInfo _cultureInfo;

    /// <summary>
    /// Only stores dependencies. No observer registration or data loading happens until Initialize.
    /// </summary>
    public DimSpecsController(IAxis axis, IChangeObserver changeObserver,
        IAxisDataForMotorFactory axisDataForMotorFactory,
        ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
        IUpdateArticleModal modal, CultureInfo cultureInfo,
        IDimSpecDataProvider dimSpecDataProvider, ISizerPluginPopUpService popUpService,
        IFeatureToggleState featureToggleState,
        ISelectedPowerCableInfoProviderFactory selectedPowerCableInfoProviderFactory)
    {
        FeatureToggleState = featureToggleState;
        _axis = axis;
        _changeObserver = changeObserver;
        _axisDataForMotorFactory = axisDataForMotorFactory;
        _cuNewUpdateArticleControllerFactory = cuNewUpdateArticleControllerFactory;
        _updateArticleModal = modal;
        _popUpService = popUpService;
        _selectedPowerCableInfoProviderFactory = selectedPowerCableInfoProviderFactory;
        _cultureInfo = cultureInfo;
        _dimSpecDataProvider = dimSpecDataProvider;
    }

    #region update dimspecs

    /// <summary>
    /// Reads the motor and portfolio state once, refreshes the cable-length and inertia-ratio
    /// caches with their events, builds every dim spec and swaps in the new snapshot only if it
    /// differs. An InvalidOperationException from any builder aborts the whole update, so the
    /// previous snapshot stays in place.
    /// </summary>
    private void UpdateDimSpecs()
    {
        var requiredWinding = _motorAdapter.GetWindingsSelection();
        // The frequency comes from the pole/speed/frequency selection. A null selection leaves it
        // null, and the voltage-connection builder then treats it as 0.
        var motorFrequencySelection = _motorAdapter.GetPoleSpeedFrequencySelection()?.GetMotorFrequencySelection();
        var inverterMounting = _motorAdapter.GetInverterMounting();
        var daisyChain = _motorAdapter.GetDaisyChainSupply();
        var requiredMounting = _motorAdapter.GetMountingPosition();
        var requiredOutputSide = _motorAdapter.GetOutputSide();
        var gearboxType = _motorAdapter.GetGearboxType();
        var isAxisForDriveSystem =_axis.IsAxis4DriveSystem();

        var motorSolution = _axis.GetPortfolioSettings().GetMotorSolution();

        (double assumedOrSelectedMotorCableLength, bool canBeChanged) assumedOrSelectedMotorCableInfo = GetAssumedOrSelectedMotorCableLength();

        // Either a changed length or a changed changeability updates the cache and raises the
        // event. For example, on the first run the cache holds -1.0, a fetched 3.0 differs, so 3.0
        // is stored and the event fires.
        if (!Compare.Double.IsEqual(assumedOrSelectedMotorCableInfo.assumedOrSelectedMotorCableLength, _assumedOrSelectedMotorCableLength) || assumedOrSelectedMotorCableInfo.canBeChanged != _assumedOrSelectedMotorCableLengthCanBeChanged)
        {
            _assumedOrSelectedMotorCableLengthCanBeChanged = assumedOrSelectedMotorCableInfo.canBeChanged;
            _assumedOrSelectedMotorCableLength = assumedOrSelectedMotorCableInfo.assumedOrSelectedMotorCableLength;
            AssumedOrSelectedMotorCableLengthChanged?.Invoke(this, EventArgs.Empty);
        }

        var tmpInertiaRatioLimit = _motorAdapter.GetInertiaRatioLimit();

        // This branch is also taken when both the new and the cached values are null, so with no
        // limit set the event is raised on every update. Otherwise it runs only when the values
        // compare unequal.
        if ((!tmpInertiaRatioLimit.HasValue && !InertiaRatioLimit.HasValue) || !Compare.Double.IsEqual(tmpInertiaRatioLimit?.Value, InertiaRatioLimit?.Value))
        {
            InertiaRatioLimit = tmpInertiaRatioLimit;
            InertiaRatioLimitChanged?.Invoke(this, EventArgs.Empty);
        }

        // The pole/speed/frequency spec receives the raw selection, while the voltage-connection
        // spec below receives the frequency derived from it at the top of this method.
        var poleSpeedFrequencyDimSpec =
            CreatePoleSpeedFrequencyDimSpec(motorSolution, isAxisForDriveSystem,
                ((IMotor)_motorAdapter).GetPoleSpeedFrequencySelection());
        var voltageConnectionDimSpec =
            CreateVoltageConnectionDimSpec(motorSolution, isAxisForDriveSystem,
                requiredWinding, motorFrequencySelection);
        var optimizedForDimSpec =
            CreateOptimizedForDimSpec(motorSolution, isAxisForDriveSystem);

        var temperatureClassDimSpec =
            CreateTemperatureClassDimSpec(motorSolution, isAxisForDriveSystem);
        var speedRangeDimSpec = CreateSpeedRangeDimSpec(isAxisForDriveSystem);
        var inverterMountingDimSpec = CreateInverterMountingDimSpec(isAxisForDriveSystem);
        var pulseFrequencyDimSpec = CreatePulseFrequencyDimSpec(isAxisForDriveSystem);

        // The drive-system flag is passed as the hasSpeedRange argument, and availability also
        // depends on the inverter being motor mounted.
        var daisyChainSupplyDimSpec =
            CreateDaisyChainSupplyDimSpec(daisyChain, isAxisForDriveSystem, inverterMounting == InverterMounting.MotorMounted);
        var inertiaClassDimSpec = CreateInertiaClassDimSpec(motorSolution, isAxisForDriveSystem);
        var ratedSpeedDimSpec = CreateRatedSpeedDimSpec(motorSolution, isAxisForDriveSystem);
        var coolingMethodDimSpec = CreateCoolingMethodDimSpec(isAxisForDriveSystem);
        var energyEfficiencyDimSpec = CreateEfficiencyClassDimSpec(motorSolution, isAxisForDriveSystem);

        // These three builders take no arguments and read the axis and motor state themselves.
        var controlModeDimSpec = CreateControlModeDimSpec();
        var gearLubricantDimSpec = CreateGearLubricantDimSpec();
        var gearBoxRatingDimSpec = CreateGearBoxRatingDimSpec();

        var isBrakeRequired = _motorAdapter.GetIsBrakeRequired();
        // Brake availability depends only on the motor solution, while the two brake flags come
        // from the motor.
        var brakeEnabled = MotorDimensioningSpecifications.IsEnabled_Brake(motorSolution);
        var dynamicBrakeCheckSelected = _motorAdapter.GetDynamicBrakeCheckSelected();


        DimSpecsInformation newDimSpecsInformation = new(
            poleSpeedFrequencyDimSpec,
            voltageConnectionDimSpec,
            optimizedForDimSpec, 
            temperatureClassDimSpec, 
            speedRangeDimSpec,
            inverterMountingDimSpec, 
            daisyChainSupplyDimSpec, 
            pulseFrequencyDimSpec, 
            inertiaClassDimSpec,
            ratedSpeedDimSpec, 
            coolingMethodDimSpec, 
            energyEfficiencyDimSpec, 
            controlModeDimSpec, 
            gearLubricantDimSpec,
            gearBoxRatingDimSpec, 
            isBrakeRequired, 
            brakeEnabled, 
            dynamicBrakeCheckSelected, 
            gearboxType,
            requiredMounting, 
            requiredOutputSide
        );

        // On the first run DimSpecsInformation is null, so Equals returns false and the event
        // fires. After that, the event fires only when the new snapshot compares unequal to the
        // stored one.
        if (!newDimSpecsInformation.Equals(DimSpecsInformation))
        {
            DimSpecsInformation = newDimSpecsInformation;
            DimSpecsInformationChanged?.Invoke(this, EventArgs.Empty);
        }
    }


    /// <summary>
    /// When available, a null selection becomes UNKNOWN and the choices are every enum value
    /// filtered by the data provider for the motor series and supply system. When not available,
    /// the spec carries only UNKNOWN.
    /// </summary>
    private SingleSelectDimSpec<PoleSpeedFrequencySelection> CreatePoleSpeedFrequencyDimSpec(MotorSolution motorSolution,
        bool isAxisForDriveSystem, PoleSpeedFrequencySelection? poleSpeedFrequencySelection)
    {
        SingleSelectDimSpec<PoleSpeedFrequencySelection> poleSpeedFrequencyDimSpec;

        if (MotorDimensioningSpecifications.IsAvailable_PoleSpeedFrequency(motorSolution, isAxisForDriveSystem))
        {
            if (poleSpeedFrequencySelection == null)
            {
                poleSpeedFrequencySelection = PoleSpeedFrequencySelection.UNKNOWN;
            }

            var selectedStandardSupplySystem = _axis.GetPortfolioSettings().GetStandardSupplySystem();

            // An unknown supply system cannot be looked up, so it throws. The exception propagates
            // out of UpdateDimSpecs.
            if (selectedStandardSupplySystem == StandardSupplySystem.UNKNOWN)
            {
                throw new InvalidOperationException("Invalid Combination: StandardSupplySystem must not be unknown");
            }

            var selectedMotorSeries = _axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSeries;

            var availablePoleSpeedFrequencies =
                _dimSpecDataProvider.GetAvailablePolesSpeedFrequencies(selectedMotorSeries, selectedStandardSupplySystem,
                    Shared.Motor.DomainModel.Enums.PoleSpeedFrequencySelectionEnumExtension.GetAllValues().ToList()).ToList();

            poleSpeedFrequencyDimSpec = new SingleSelectDimSpec<PoleSpeedFrequencySelection>(
                poleSpeedFrequencySelection.Value,
                availablePoleSpeedFrequencies);
        }
        else
        {
            poleSpeedFrequencyDimSpec =
                new SingleSelectDimSpec<PoleSpeedFrequencySelection>(PoleSpeedFrequencySelection.UNKNOWN);
        }

        return poleSpeedFrequencyDimSpec;
    }

    /// <summary>
    /// Availability also requires the axis not to belong to a drive system, so drive-system axes
    /// always get an UNKNOWN-only spec. A null winding becomes UNKNOWN and a null frequency becomes
    /// 0 before the data-provider lookup.
    /// </summary>
    private SingleSelectDimSpec<WindingsSelection> CreateVoltageConnectionDimSpec(MotorSolution motorSolution,
        bool isAxisForDriveSystem,
        WindingsSelection? requiredWinding, int? motorFrequencySelection)
    {
        SingleSelectDimSpec<WindingsSelection> voltageConnectionDimSpec;

        if (MotorDimensioningSpecifications.IsAvailable_Windings(motorSolution, isAxisForDriveSystem)
            && !isAxisForDriveSystem)
        {
            var selectedStandardSupplySystem = _axis.GetPortfolioSettings().GetStandardSupplySystem();

            if (selectedStandardSupplySystem == StandardSupplySystem.UNKNOWN)
            {
                throw new InvalidOperationException("Invalid Combination: StandardSupplySystem must not be unknown");
            }

            requiredWinding ??= WindingsSelection.UNKNOWN;
            motorFrequencySelection ??= 0;

            var selectedMotorSeries = _axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSeries;

            var availableWindings = _dimSpecDataProvider.GetAvailableWindings(selectedMotorSeries,
                selectedStandardSupplySystem, motorFrequencySelection.Value,
                Shared.Motor.DomainModel.Enums.WindingsSelectionEnumExtension.GetAllValues()).ToList();

            voltageConnectionDimSpec = new SingleSelectDimSpec<WindingsSelection>(requiredWinding.Value,
                availableWindings);
        }
        else
        {
            voltageConnectionDimSpec = new SingleSelectDimSpec<WindingsSelection>(WindingsSelection.UNKNOWN);
        }

        return voltageConnectionDimSpec;
    }

    /// <summary>
    /// When available, a null current value is treated as an invalid state and throws. When not
    /// available, the spec is fixed to DaisyChain.No.
    /// </summary>
    private SingleSelectDimSpec<DaisyChain> CreateDaisyChainSupplyDimSpec(DaisyChain? daisyChain,
        bool hasSpeedRange, bool motorMounted)
    {
        SingleSelectDimSpec<DaisyChain> daisyChainSupplyDimSpec;

        if (MotorDimensioningSpecifications.IsAvailable_DaisyChainSupply(hasSpeedRange, motorMounted))
        {
            if (daisyChain == null)
            {
                throw new InvalidOperationException("Invalid Combination: SingleSelectDimSpec DaisyChain cannot be null");
            }

            daisyChainSupplyDimSpec = new SingleSelectDimSpec<DaisyChain>(daisyChain.Value,
                _daisyChainSupplyList);
        }
        else
        {
            daisyChainSupplyDimSpec = new SingleSelectDimSpec<DaisyChain>(DaisyChain.No);
        }

        return daisyChainSupplyDimSpec;
    }

    /// <summary>
    /// Materializes the motor's cooling methods into a new list.
    /// </summary>
    private IReadOnlyList<CoolingMethod> GetSelectedCoolingMethods()
    {
        return _motorAdapter.GetCoolingMethods().ToList();
    }

    /// <summary>
    /// When no efficiency is required, GetValueOrDefault supplies the enum's default value as the
    /// current selection. When not available, the spec carries only EfficiencyClass.None.
    /// </summary>
    private SingleSelectDimSpec<EfficiencyClass> CreateEfficiencyClassDimSpec(MotorSolution motorSolution,
        bool isAxisForDriveSystem)
    {
        SingleSelectDimSpec<EfficiencyClass> energyEfficiencyDimSpec;

        if (MotorDimensioningSpecifications.IsAvailable_EnergyEfficiency(motorSolution, isAxisForDriveSystem))
        {
            var selectedMotorSeries = _axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSeries;

            var availableEnergyEfficiencies = _dimSpecDataProvider
                .GetAvailableEfficiencyClasses(selectedMotorSeries,
                    Shared.Motor.DomainModel.Enums.EfficiencyClassEnumExtension.GetAllValues()).ToList();

            energyEfficiencyDimSpec = new SingleSelectDimSpec<EfficiencyClass>(_motorAdapter
                .GetRequiredEnergyEfficiency().GetValueOrDefault(), availableEnergyEfficiencies);
        }
        else
        {
            energyEfficiencyDimSpec = new SingleSelectDimSpec<EfficiencyClass>(EfficiencyClass.None);
        }

        return energyEfficiencyDimSpec;
    }

    /// <summary>
    /// Availability depends on whether the portfolio gearbox is enabled and on its category. A
    /// missing required lubricant falls back to Standard, as does the unavailable case.
    /// </summary>
    private SingleSelectDimSpec<GearLubricant> CreateGearLubricantDimSpec()
    {
        SingleSelectDimSpec<GearLubricant> gearLubricantDimSpec;

        if (MotorDimensioningSpecifications.
                IsAvailable_GearLubricant(
                    _axis.GetPortfolioSettings().GetGearBoxForPortfolio().IsEnabled,
                    _axis.GetPortfolioSettings().GetGearBoxForPortfolio().GearboxCategory))
        {
            var selectedGearboxSeries = _axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().GearboxSeries;
            var availableGearLubricants =
                _dimSpecDataProvider.GetAvailableGearLubricants(selectedGearboxSeries, Shared.Motor.DomainModel.Enums.GearLubricantEnumExtension.GetAllValues()).ToList();

            gearLubricantDimSpec = new SingleSelectDimSpec<GearLubricant>(_motorAdapter.GetRequiredGearLubricant() ?? GearLubricant.Standard,
                availableGearLubricants);
        }
        else
        {
            gearLubricantDimSpec = new SingleSelectDimSpec<GearLubricant>(GearLubricant.Standard);
        }

        return gearLubricantDimSpec;
    }

    /// <summary>
    /// The limit flag doubles as the spec's availability. When it is set, the supported modes are
    /// reduced to those in _controlModeList, kept in that list's order by Intersect. The spec is
    /// always enabled, and writes through it go via SetControlMode and its update-article check.
    /// </summary>
    private SingleSelectWithPersistenceDimSpec<ControlMode>
        CreateControlModeDimSpec()
    {
        var isAvailable_Vector =
            _axisDataForMotorFactory.GetAxisDataForMotor(_axis.Id).IsOneMotorSeriesLimitedForVectorControl();

        var selectedMotorSeries = _axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSeries;
        var frequencyConverterSeries = _axis.GetPortfolioSettings().GetSelectedConverterSeriesIdsFromPortfolioSelection();

        var possibleControlModes = _dimSpecDataProvider.GetSupportedControlModes(selectedMotorSeries, frequencyConverterSeries);
        if (isAvailable_Vector)
        {
            possibleControlModes = _controlModeList.Intersect(possibleControlModes).ToList();
        }

        return CreateSingleSelectDimSpec(possibleControlModes,
                GetControlMode,
                SetControlMode, isAvailable_Vector, true
            );
    }

    /// <summary>
    /// Wraps the value list, reader and writer into a multi-select spec that carries the
    /// availability flag.
    /// </summary>
    private MultiSelectWithPersistenceDimSpec<T> CreateMultiSelectDimSpec<T>(
        IReadOnlyList<T> attributeValueList,
        MultiSelectWithPersistenceDimSpec<T>.ReaderForSelectedValues reader,
        MultiSelectWithPersistenceDimSpec<T>.WriterForSelectedValues writer, bool isAvailable) where T : struct
    {
        return isAvailable
            ? new MultiSelectWithPersistenceDimSpec<T>(isAvailable, attributeValueList, reader, writer)
            : new MultiSelectWithPersistenceDimSpec<T>(isAvailable, attributeValueList, reader, writer);
    }

    /// <summary>
    /// Wraps the list, reader and writer with separate availability and enabled flags, so a spec
    /// can be shown without being editable.
    /// </summary>
    private SingleSelectWithPersistenceDimSpec<T>
        CreateSingleSelectDimSpec<T>(IReadOnlyList<T> attributeValueList,
            SingleSelectWithPersistenceDimSpec<T>.ReaderForSelectedValues reader,
            SingleSelectWithPersistenceDimSpec<T>.WriterForSelectedValues writer, bool isAvailable, bool isEnabled)
        where T : struct
    {
        return new SingleSelectWithPersistenceDimSpec<T>(isAvailable, isEnabled, attributeValueList,
            reader, writer);
    }
    #endregion

    #region public setter methods

    /// <summary>
    /// Converts the two flags into one BrakeRequired value and runs the update-article modal only
    /// when the transition calls for it. Without the modal, null is passed as the updated articles.
    /// </summary>
    public void SetBrakeRequired(bool isBrakeRequired, bool dynamicBrakeCheckSelected)
    {
        var newBrakeRequired = BrakeRequiredExtensionMethods.GetBrakeRequiredEnumFromFlags(isBrakeRequired, dynamicBrakeCheckSelected);

        UpdateArticlesResult? updateResult = null;
        if (IsUpdateArticleNeededForBrakeRequired(newBrakeRequired))
        {
            _updateArticleModal.Initialize(_axis, _cultureInfo, true, false);
            updateResult = CallUpdateArticle(newBrakeRequired);
            _updateArticleModal.Deinitialize();
        }

        _motorAdapter.SetBrakeRequiredAndDynamicCheck(isBrakeRequired, dynamicBrakeCheckSelected, updateResult?.UpdatedArticles);
    }

    /// <summary>
    /// Returns false only for a direct No-to-Yes or Yes-to-No switch. Every other transition,
    /// including an unchanged value, returns true. For example, old No and new Yes gives false, so
    /// no modal runs.
    /// </summary>
    private bool IsUpdateArticleNeededForBrakeRequired(BrakeRequired newBrakeRequired)
    {
        var oldBrakeRequired = _axis.GetMotor().GetBrakeRequired();
        if ((oldBrakeRequired == BrakeRequired.No && newBrakeRequired == BrakeRequired.Yes) 
            || oldBrakeRequired == BrakeRequired.Yes && newBrakeRequired == BrakeRequired.No)
        {
            return false;
        }
         return true;
    }

    /// <summary>
    /// Geared motors also send a drive-train input built from the selected base type order number,
    /// so the update covers the gearbox part as well.
    /// </summary>
    private UpdateArticlesResult? CallUpdateArticle(BrakeRequired brakeRequired)
    {
        UpdateArticlesResult updateResult;
        if (_motorAdapter.IsGearedMotor())
        {
            updateResult = _updateArticleModal.Update(
                new[] { new ConfigInput4MotorBreakRequired(brakeRequired) },
                new[] { new ConfigInput4DriveTrain(_motorAdapter.GetSelectedBaseTypeOrderNumber()) }
            );
        }
        else
        {
            updateResult = _updateArticleModal.Update(
                new[] { new ConfigInput4MotorBreakRequired(brakeRequired) });
        }

        return updateResult;
    }

    public void SetGearBoxRating(GearBoxRating gearBoxRating)
    {
        _motorAdapter.SetGearBoxRating(gearBoxRating);
    }

    /// <summary>
    /// Any difference, including a motor with no required lubricant yet, triggers the
    /// update-article step.
    /// </summary>
    private bool IsUpdateArticleNeededForGearLubricant(GearLubricant newGearLubricant)
    {
        return _axis.GetMotor().GetRequiredGearLubricant() != newGearLubricant;
    }

    /// <summary>
    /// Same geared/ungeared split as the brake variant, with the lubricant as the config input.
    /// </summary>
    private UpdateArticlesResult? CallUpdateArticle(GearLubricant gearLubricant)
    {
        UpdateArticlesResult updateResult;
        if (_motorAdapter.IsGearedMotor())
        {
            updateResult = _updateArticleModal.Update(
                new[] { new ConfigInput4MotorGearLubricant(gearLubricant) },
                new[] { new ConfigInput4DriveTrain(_motorAdapter.GetSelectedBaseTypeOrderNumber()) }
            );
        }
        else
        {
            updateResult = _updateArticleModal.Update(
                new[] { new ConfigInput4MotorGearLubricant(gearLubricant) });
        }

        return updateResult;
    }



    public void SetRequiredEnergyEfficiency(EfficiencyClass energyEfficiency)
    {
        _motorAdapter.SetRequiredEnergyEfficiency(energyEfficiency);
    }

    public void SetRequiredGearLubricant(GearLubricant gearLubricant)
    {
        UpdateArticlesResult? updateResult = null;
        if (IsUpdateArticleNeededForGearLubricant(gearLubricant))
        {
            _updateArticleModal.Initialize(_axis, _cultureInfo, true, false);
            updateResult = CallUpdateArticle(gearLubricant);
            _updateArticleModal.Deinitialize();
        }

        _motorAdapter.SetRequiredGearLubricant(gearLubricant, updateResult?.UpdatedArticles);
    }

    /// <summary>
    /// Returns early when the selection is unchanged. Otherwise a default winding is derived, if
    /// windings apply, before the motor is updated.
    /// </summary>
    public void SetPoleSpeedFrequencySelection(PoleSpeedFrequencySelection poleSpeedFrequencySelection)
    {
        if (_motorAdapter.GetPoleSpeedFrequencySelection() == poleSpeedFrequencySelection)
        {
            return;
        }

        WindingsSelection? optimalWinding = null;
        var motorFrequencySelection = 0;

        // Windings availability is checked with the drive-system flag set to false, regardless of
        // the axis.
        if (MotorDimensioningSpecifications
                .IsAvailable_Windings(_axis.GetPortfolioSettings().GetMotorSolution(), false))
        {
            // A selection with no frequency maps to 0, the same value used when windings do not
            // apply.
            motorFrequencySelection =
                poleSpeedFrequencySelection.GetMotorFrequencySelection() ?? 0;

            var selectedStandardSupplySystem = _axis.GetPortfolioSettings().GetStandardSupplySystem();
            var selectedMotorSeries = _axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSeries;
            var availableWindings = _dimSpecDataProvider.GetDefaultWindings(selectedMotorSeries,
                selectedStandardSupplySystem, motorFrequencySelection);

            // The first default winding from the data provider is used. If there are none, the
            // winding stays null.
            optimalWinding = availableWindings.FirstOrDefault();
        }

        UpdateArticlesResult? updateResult = null;
        // The modal runs if either the winding or the motor frequency would change. For example,
        // an unchanged winding with a new frequency still triggers it.
        if (IsUpdateArticleNeededForWinding(optimalWinding)
            || IsUpdateArticleNeededForMotorFrequency(motorFrequencySelection))
        {
            _updateArticleModal.Initialize(_axis, _cultureInfo, true, false);
            updateResult = CallUpdateArticle(optimalWinding, motorFrequencySelection);
            _updateArticleModal.Deinitialize();
        }

        _motorAdapter.SetPoleSpeedFrequencySelection(poleSpeedFrequencySelection, optimalWinding,
            updateResult?.UpdatedArticles);
    }



    /// <summary>
    /// Only the winding changes here, so null is passed as the frequency to the update-article
    /// call.
    /// </summary>
    public void SetRequiredWinding(WindingsSelection? winding)
    {
        UpdateArticlesResult updateResult = null;
        if (IsUpdateArticleNeededForWinding(winding))
        {
            _updateArticleModal.Initialize(_axis, _cultureInfo, true, false);
            updateResult = CallUpdateArticle(winding, null);
            _updateArticleModal.Deinitialize();
        }

        _motorAdapter.SetWindingsSelection(winding, updateResult?.UpdatedArticles);
    }

    /// <summary>
    /// Both config inputs are sent every time, each with its own context mapper. Geared motors add
    /// the drive-train input.
    /// </summary>
    private UpdateArticlesResult? CallUpdateArticle(WindingsSelection? winding, int? motorFrequency)
    {
        UpdateArticlesResult updateResult;
        if (_motorAdapter.IsGearedMotor())
        {
            updateResult = _updateArticleModal.Update(
                new List<IConfigInputFromController>
                {
                    new ConfigInput4MotorWinding(new MotorConfigContextMapper(), winding),
                    new ConfigInput4MotorFrequency(new MotorConfigContextMapper(), motorFrequency)
                },
                new[] { new ConfigInput4DriveTrain(_motorAdapter.GetSelectedBaseTypeOrderNumber()) }
            );
        }
        else
        {
            updateResult = _updateArticleModal.Update(
                new List<IConfigInputFromController>
                {
                    new ConfigInput4MotorWinding(new MotorConfigContextMapper(), winding),
                    new ConfigInput4MotorFrequency(new MotorConfigContextMapper(), motorFrequency)
                }
            );
        }

        return updateResult;
    }

    /// <summary>
    /// Compares as nullable values, so null and UNKNOWN count as different.
    /// </summary>
    private bool IsUpdateArticleNeededForWinding(WindingsSelection? newWinding)
    {
        return _axis.GetMotor().GetWindingsSelection() != newWinding;
    }
    private bool IsUpdateArticleNeededForMotorFrequency(int? newFreq)
    {
        return _axis.GetMotor().GetMotorFrequency() != newFreq;
    }

    public void SetOptimizedFor(OptimizedFor optimizing)
    {
        _motorAdapter.SetOptimizedFor(optimizing);
    }

    public ControlMode? GetControlMode()
    {
        return _axis.GetSelectedControlMode();
    }

    /// <summary>
    /// The controller is looked up for the axis's control unit. The modal runs only when a
    /// controller exists and the factory reports an update is needed, and the axis is updated
    /// either way.
    /// </summary>
    public void SetControlMode(ControlMode controlMode)
    {
        var results = _cuNewUpdateArticleControllerFactory.GetUpdateArticleController(_axis.GetAssignedControlUnitId());
        if (results != null && _cuNewUpdateArticleControllerFactory.IsUpdateArticleNeeded(_axis.GetAssignedControlUnitId(), _axis.Id, controlMode))
        {
            NewUpdateArticlePopUpViewModel.UpdateArticleModal(results, _popUpService, true, false);
        }
        
        // _cuNewUpdateArticleControllerFactory.GetUpdateArticleController could return null, if no cu is assigned
        _axis.SetSelectedControlMode(controlMode, results?.Result?.UpdatedArticles);
    }

    public void SetTemperatureClass(TemperatureClass temperatureClass)
    {
        _motorAdapter.SetTemperatureClass(temperatureClass);
    }

    public void SetSpeedRange(SpeedRange speedRange)
    {
        _motorAdapter.SetRequiredSpeedRange(speedRange);
    }

    public void SetInertiaRatioLimit(SZDouble? inertiaRatioLimit)
    {
        _motorAdapter.SetInertiaRatioLimit(inertiaRatioLimit);
    }

    public void SetInverterMountingWithResetDaisyChainFalse(InverterMounting value)
    {
        _motorAdapter.SetInverterMounting(value, false);
    }

    public void SetPulseFrequency(PulseFrequency value)
    {
        _motorAdapter.SetPulseFrequency(value);
    }

    public void SetDaisyChainSupply(DaisyChain value)
    {
        _motorAdapter.SetDaisyChainSupply(value);
    }

    #endregion

    #region public getter Method

    /// <summary>
    /// Returns an empty string when the snapshot has no gearbox type. Otherwise it returns the
    /// type's shortcut text id.
    /// </summary>
    public string GetGearboxTypeShortName()
    {
        var name = string.Empty;
        if (DimSpecsInformation.GearboxType.HasValue)
        {
            name = DimSpecsInformation.GearboxType.Value.GetTextId4Shortcut();
        }

        return name;
    }

    /// <summary>
    /// The gearbox type is read live from the motor, but mounting position and output side come
    /// from the snapshot. Only right-angle gearboxes append ", " and the output side.
    /// </summary>
    public string GetFullMountingPosition()
    {
        var result = DimSpecsInformation.RequiredMountingPosition.ToString();
        var gearboxType = _motorAdapter.GetGearboxType();
        if (gearboxType.HasValue && gearboxType.Value.IsRightAngle())
        {
            result += ", " + DimSpecsInformation.RequiredOutputSide;
        }

        return result;
    }
    public SZDouble? GetInertiaRatioLimit()
    {
        return _motorAdapter.GetInertiaRatioLimit();
    }

    public bool GetIsDriveSystem()
    {
        return _axis.IsAxis4DriveSystem();
    }

    /// <summary>
    /// True for any motor solution not treated as servo. Servo solutions need the
    /// DynamicBrakeCheck4ServoMotor feature toggle.
    /// </summary>
    public bool GetDynamicBrakeCheckAvailable()
    {
        return !_axis.GetPortfolioSettings().GetMotorSolution().IsTreatedAsServo() || FeatureToggleState.DynamicBrakeCheck4ServoMotor;
    }

    /// <summary>
    /// Changeable only when the drive type uses an assumed length and no power connection is
    /// dimensioned. A null factory or provider counts as not dimensioned.
    /// </summary>
    public bool GetAssumedOrSelectedMotorCableLengthCanBeChanged()
    {
        var isAssumedLengthUsed =  MotorDimensioningSpecifications.IsAvailable_AssumedOrSelectedMotorCableLength(_axis.GetPortfolioSettings().GetAxisDriveType());

        var isPowerCableLengthDimensioned = _selectedPowerCableInfoProviderFactory?.Create(_axis)
            ?.GetIsPowerConnectionDimensioned() ?? false;

        return isAssumedLengthUsed && !isPowerCableLengthDimensioned;
    }

    /// <summary>
    /// When manually changeable, the motor's assumed length is returned. Otherwise the selected
    /// power cable's length is used, with 3.0 when none is available, and it is marked not
    /// changeable.
    /// </summary>
    public (double assumedOrSelectedMotorCableLength, bool canBeChanged) GetAssumedOrSelectedMotorCableLength()
    {
        var manuallyChangeable = GetAssumedOrSelectedMotorCableLengthCanBeChanged();

        if (manuallyChangeable)
        {
            var motorCableLength = _motorAdapter.GetAssumedMotorCableLength();
            return (motorCableLength.Value, true);
        }

        var powerCableLengthNullable = _selectedPowerCableInfoProviderFactory?.Create(_axis)?.GetPowerCableLength();
        SZDouble powerCableLength = powerCableLengthNullable ?? new SZDouble(3.0);
        return (powerCableLength.Value, false);
    }

    /// <summary>
    /// Wraps the raw double in an SZDouble for the motor adapter.
    /// </summary>
    public void SetAssumedMotorCableLength(double value)
    {
        _motorAdapter.SetAssumedMotorCableLength(new SZDouble(value));
    }

    /// <summary>
    /// Offers the fixed choices while manual change is allowed. Otherwise it returns a one-element
    /// list holding the current length, so the list always contains the shown value.
    /// </summary>
    public IReadOnlyList<double> GetAssumedOrSelectedMotorCableLengthValueList()
    {
        if(GetAssumedOrSelectedMotorCableLengthCanBeChanged())
        {
            return _selectableAssumedMotorCableLengthValueList;
        }
        return [GetAssumedOrSelectedMotorCableLength().assumedOrSelectedMotorCableLength];
    }
    /// <summary>
    /// Depends only on the drive type, unlike the can-be-changed check, which also looks at the
    /// power cable.
    /// </summary>
    public bool GetAssumedOrSelectedMotorCableLengthIsAvailable()
    {
        return MotorDimensioningSpecifications.IsAvailable_AssumedOrSelectedMotorCableLength(_axis.GetPortfolioSettings().GetAxisDriveType());
    }

    #endregion
}
