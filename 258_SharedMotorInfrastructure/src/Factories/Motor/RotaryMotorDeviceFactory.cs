/*
 * Creates a rotary motor device under an axis and fills it with default settings taken from the
 * axis's portfolio. CreateDevice makes the device and its article containers through the object
 * manager. It then writes defaults through the motor persistence, branching on the motor solution
 * read from the portfolio, and adds gearbox, cooling, brake, load-factor and product-filter
 * defaults. Default value lists come from the dim-spec data provider, and the first entry is used
 * whenever a list is not empty. Control-mode providers are rebuilt for each call and kept in
 * instance properties until the control mode is adapted at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Factories;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor;
using Shared.Motor.Infrastructure.Persistence;

namespace Shared.Motor.Infrastructure.Factories.Motor;

public class RotaryMotorDeviceFactory
{
    public IDimSpecDataProvider DimSpecDataProvider { get; }

    /// <summary>
    /// Used only for linear motors, where it is passed unchanged, including null, to the linear
    /// motor default settings.
    /// </summary>
    public double? TraversingDistance { get; }

    public ISizerObjectManager SizerObjectManager { get; }

    public IWriteVersionInfo VersionWriter { get; }

    public IMotorPersistence MotorPersistence { get; }

    public IReadOnlyPortfolioPersistence PortfolioPersistence { get; }

    public ILinearMotorPersistence LinearMotorPersistence { get; }

    public IFilterPersistence FilterPersistence { get; }

    private IAxisPersistence AxisPersistence { get; }

    private ISupportedControlModesProviderFactory<IMotorSupportedControlModesProvider>
        MotorSupportedControlModesProviderFactory { get; }

    private ISupportedControlModesProviderFactory<IConverterSupportedControlModesProvider>
        ConverterSupportedControlModesProviderFactory { get; }

    /// <summary>
    /// Replaced on every CreateDeviceStructure call with providers built for that call's axis. It
    /// is read only by the control-mode adaptation at the end of the same call.
    /// </summary>
    private ISupportedControlModesProvider MotorSupportedControlModesProvider { get; set; }
    private ISupportedControlModesProvider ConverterSupportedControlModesProvider { get; set; }

    public RotaryMotorDeviceFactory(IDimSpecDataProvider dimSpecDataProvider, double? traversingDistance,
        ISizerObjectManager sizerObjectManager,
        IWriteVersionInfo versionWriter, IReadOnlyPortfolioPersistence portfolioPersistence,
        IMotorPersistence motorPersistence, ILinearMotorPersistence linearMotorPersistence,
        IFilterPersistence filterPersistence, IAxisPersistence axisPersistence,
        ISupportedControlModesProviderFactory<IMotorSupportedControlModesProvider>
            motorSupportedControlModesProviderFactory,
        ISupportedControlModesProviderFactory<IConverterSupportedControlModesProvider>
            converterSupportedControlModesProviderFactory)
    {
        DimSpecDataProvider = dimSpecDataProvider;
        TraversingDistance = traversingDistance;
        SizerObjectManager = sizerObjectManager;
        VersionWriter = versionWriter;
        PortfolioPersistence = portfolioPersistence;
        MotorPersistence = motorPersistence;
        LinearMotorPersistence = linearMotorPersistence;
        FilterPersistence = filterPersistence;
        AxisPersistence = axisPersistence;
        MotorSupportedControlModesProviderFactory = motorSupportedControlModesProviderFactory;
        ConverterSupportedControlModesProviderFactory = converterSupportedControlModesProviderFactory;
    }

    /// <summary>
    /// Returns null for a null axis. Otherwise it returns a new SizerMotor that wraps the object id
    /// of the device just created.
    /// </summary>
    public SizerMotor CreateDevice(SizerAxis axis, string name)
    {
        return CreateDeviceStructure(axis, name);
    }

    private SizerMotor CreateDeviceStructure(SizerAxis axis, string name)
    {
        if (axis == null)
        {
            return null;
        }

        // Both providers are built before the device exists, but they are only used in
        // AdaptSelectedControlMode once all defaults have been written.
        MotorSupportedControlModesProvider = MotorSupportedControlModesProviderFactory.Create(axis);
        ConverterSupportedControlModesProvider = ConverterSupportedControlModesProviderFactory.Create(axis);

        // The axis is passed to the object manager through an explicit cast to SizerGroup, so the
        // device is created as a child of that group with the rotary motor device type id.
        var device = SizerObjectManager.CreateSizerDevice((SizerGroup)axis, Guids4Plugin.RotaryMotorDeviceTypeId.ToString(), name);
        var motor = new SizerMotor(device.ObjectId);

        // The "Motor" container is always created. "AdapterGearbox" is added only when the
        // portfolio's gearbox reports an adapter gearbox motor type.
        SizerObjectManager.CreateArticleContainer(device, "Motor");
        if (PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetGearBoxForPortfolio(axis)).MotorTypeIsAdapterGearBoxMotor)
        {
            SizerObjectManager.CreateArticleContainer(device, "AdapterGearbox");
        }

        // Device properties and the product filter are written before the control mode is adapted,
        // so the adaptation runs against a fully defaulted motor.
        SetDefaultPropertiesForDevice(axis, motor);
        SetDefaultProductFilter(motor);

        MotorDeviceFactoryHelper.AdaptSelectedControlMode(axis, AxisPersistence, PortfolioPersistence,
            MotorSupportedControlModesProvider, ConverterSupportedControlModesProvider);

        return motor;
    }

    private void SetDefaultPropertiesForDevice(SizerAxis axis, SizerMotor motor)
    {
        // Both arguments are checked again so the method does nothing rather than throwing when
        // either is null.
        if (axis == null || motor == null)
        {
            return;
        }

        VersionWriter.SetCurrentSizerVersion(motor);

        //motorSoltion must be set first
        var motorSolution = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetMotorSolution(axis));
        MotorPersistence.SetMotorSolution(motor, motorSolution);

        // Linear motors skip every rotary step: common props, gearbox, cooling and brake. Only the
        // simple-selection load factors below are shared with the rotary path.
        if (motorSolution == MotorSolution.Linear)
        {
            SetLinearMotorProps(motor);
        }
        else
        {
            SetRotaryMotorCommonProps(axis, motor);

            // The servo check runs before the switch, so a solution treated as servo never reaches
            // the mains or converter-duty cases. Solutions matched by neither get only the common,
            // gearbox, cooling and brake defaults.
            if (motorSolution.IsTreatedAsServo())
            {
                SetDefaultProperties4Synchronous(motor);
            }
            else
            {
                switch (motorSolution)
                {
                    case MotorSolution.MainsMotorAtConverter:
                        SetDefaultProperties4MainsMotorAtConverter(axis, motor);
                        break;
                    case MotorSolution.ConverterDutyMotor:
                        SetDefaultProperties4ConverterDutyMotor(motor);
                        break;
                }
            }

            // The gearbox is read from the portfolio again here. Gearbox defaults are written only
            // when it is enabled, while SetRotaryMotorCommonProps stores the enabled flag in every
            // case.
            if (PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetGearBoxForPortfolio(axis)).IsEnabled)
            {
                SetDefaultProperties4Gearbox(axis, motor);
            }

            SetDefaultCoolingMethods(axis, motor);
            SetDefaultBrakeProperties(axis, motor);
        }

        SetFactors4SimpleMotorSelection(motor);
    }

    private void SetLinearMotorProps(SizerMotor motor)
    {
        LinearMotorPersistence.SetDefaultSettings(motor, TraversingDistance);
    }

    private void SetDefaultCoolingMethods(SizerAxis axis, SizerMotor motor)
    {
        var selectedMotorSeries = MotorDeviceFactoryHelper.GetSelectedMotorSeries(axis, PortfolioPersistence);
        // The data provider's defaults for the selected motor series are mapped to persisted
        // values. If the provider returns nothing, an empty list is stored.
        var defaultCoolingMethods = DimSpecDataProvider.GetDefaultCoolingMethods(selectedMotorSeries).ToList();
        MotorPersistence.SetCoolingMethods(motor,
            defaultCoolingMethods.Select(x => MotorEnumPersistenceMapper.ToPersisted(x)).ToList());
    }

    private void SetDefaultBrakeProperties(SizerAxis axis, SizerMotor motor)
    {
        // The motor solution is read from the portfolio again rather than passed in. A brake is
        // never required by default. The dynamic brake check is selected only for solutions not
        // treated as servo: a servo solution gives false, anything else gives true.
        var isServo = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetMotorSolution(axis)).IsTreatedAsServo();
        MotorPersistence.SetIsBrakeRequired(motor, false);
        MotorPersistence.SetDynamicBrakeCheckSelected(motor, !isServo);
    }

    private void SetRotaryMotorCommonProps(SizerAxis axis, SizerMotor motor)
    {
        var motorSolution = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetMotorSolution(axis));
        // Torque motors get no inertia ratio limit. Three-phase motors get an SZDouble of 7 and
        // all others 3, both built with the same second argument of 3.
        if (!motorSolution.IsTorqueMotor())
        {
            var limit = motorSolution.IsThreePhaseMotor() ? new SZDouble(7d, 3) : new SZDouble(3d, 3);
            MotorPersistence.SetInertiaRatioLimit(motor, limit);
        }

        var gearbox = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetGearBoxForPortfolio(axis));
        // The geared flag mirrors the portfolio gearbox, so a disabled gearbox stores false
        // explicitly.
        MotorPersistence.SetIsGeared(motor, gearbox.IsEnabled);
    }

    private void SetFactors4SimpleMotorSelection(SizerMotor motor)
    {
        // All four simple-selection load factors start at 1, so by default no factor scales the
        // load.
        var simpleSelectionLoadFactors = new LoadFactorsForSimpleSelection(new SZDouble(1d), new SZDouble(1d),
            new SZDouble(1d), new SZDouble(1d));
        MotorPersistence.SetLoadFactorsForSimpleSelection(motor,
            LoadFactorsPersistenceMapper.ToPersisted(simpleSelectionLoadFactors));

        // Overload is marked as not changeable for every new motor, linear or rotary.
        MotorPersistence.SetOverloadChangeable(motor, false);
    }

    /// <summary>
    /// These fixed defaults apply to every enabled gearbox: mounting position M1, output side A, no
    /// VDI design, 24 for daily operating time, no frequency override with value 1, sorting by
    /// gearbox size, and optimal gear ratio only.
    /// </summary>
    private void SetDefaultProperties4Gearbox(SizerAxis axis, SizerMotor motor)
    {
        MotorPersistence.SetMountingPosition(motor,
            MotorEnumPersistenceMapper.ToPersisted(MountingPositions.M1));

        MotorPersistence.SetOutputSide(motor,
            MotorEnumPersistenceMapper.ToPersisted(OutputSide.A));

        MotorPersistence.SetDesignAccordingToVdi(motor, false);
        MotorPersistence.SetDailyOperatingTime(motor, 24);
        MotorPersistence.SetOperatingFrequencyOverride(motor, false);
        MotorPersistence.SetOperatingFrequencyValue(motor, new SZDouble(1d));
        MotorPersistence.SetBaseTypeListSortingCriteria(motor,
            MotorEnumPersistenceMapper.ToPersisted(SortingCriteria.GearboxSize));
        MotorPersistence.SetOptimalGearRatioOnly(motor, true);


        var gearbox = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetGearBoxForPortfolio(axis));
        // Planetary gearboxes only get their gearbox type set. Standard and Worm get a lubricant,
        // if the gearbox series offers one, plus the endurance strength rating. Any other category
        // adds nothing specific to its category.
        switch (gearbox.GearboxCategory)
        {
            case GearboxCategory.Planetary:
                MotorPersistence.SetGearboxType(motor,
                    MotorEnumPersistenceMapper.ToPersisted(GearboxType.Planetary));
                break;
            case GearboxCategory.Standard:
            case GearboxCategory.Worm:
                var defaultGearLubricant = GetDefault4GearLubricant(axis);
                if (defaultGearLubricant.HasValue)
                {
                    MotorPersistence.SetRequiredGearLubricant(motor,
                        MotorEnumPersistenceMapper.ToPersisted(defaultGearLubricant.Value));
                }

                MotorPersistence.SetGearBoxRating(motor,
                    MotorEnumPersistenceMapper.ToPersisted(GearBoxRating.EnduranceStrength));
                break;
        }

        // The coupling is always stored. Only Flange also clears the drive-train flag; other
        // couplings leave that flag at whatever value it already has.
        MotorPersistence.SetGearboxCoupling(motor, gearbox.Coupling);
        if (gearbox.Coupling == GearboxCoupling.Flange)
        {
            MotorPersistence.SetIsDriveTrain(motor, false);
        }
    }

    private void SetDefaultProperties4ConverterDutyMotor(SizerMotor motor)
    {
        MotorPersistence.SetOptimizedFor(motor,
            MotorEnumPersistenceMapper.ToPersisted(OptimizedFor.EnergyEfficiency));
    }

    /// <summary>
    /// Looks up defaults by motor series and the portfolio's standard supply system. Returns the
    /// first entry, or null when the provider offers none.
    /// </summary>
    private PoleSpeedFrequencySelection? GetDefault4PoleSpeedFrequencySelection(SizerAxis axis)
    {
        var seriesId = MotorDeviceFactoryHelper.GetSelectedMotorSeries(axis, PortfolioPersistence);
        var supplySystem = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetStandardSupplySystem(axis));
        var availablePolesAndSpeedFrequencies =
            DimSpecDataProvider.GetDefaultPolesSpeedFrequencies(seriesId, supplySystem).ToList();
        return availablePolesAndSpeedFrequencies.Any()
            ? availablePolesAndSpeedFrequencies.First()
            : null;
    }

    /// <summary>
    /// Depends on the pole/speed/frequency default, which is looked up again here. If there is no
    /// such default, there is no winding default either and null is returned.
    /// </summary>
    private WindingsSelection? GetDefault4WindingSelection(SizerAxis axis)
    {
        var seriesId = MotorDeviceFactoryHelper.GetSelectedMotorSeries(axis, PortfolioPersistence);
        var defaultPolesAndFrequencie = GetDefault4PoleSpeedFrequencySelection(axis);
        if (!defaultPolesAndFrequencie.HasValue)
        {
            return null;
        }

        var supplySystem = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetStandardSupplySystem(axis));
        // Windings are filtered by series, supply system and the motor frequency from the pole
        // selection. GetValueOrDefault supplies the default frequency value only when the
        // selection has no motor frequency.
        var availableWindings = DimSpecDataProvider.GetDefaultWindings(seriesId, supplySystem,
                defaultPolesAndFrequencie.Value.GetMotorFrequencySelection().GetValueOrDefault())
            .ToList();
        return availableWindings.Any() ? availableWindings.First() : null;
    }

    /// <summary>
    /// Returns the first default efficiency class for the selected motor series, or null when there
    /// is none.
    /// </summary>
    private EfficiencyClass? GetDefault4EfficiencyClass(SizerAxis axis)
    {
        var seriesId = MotorDeviceFactoryHelper.GetSelectedMotorSeries(axis, PortfolioPersistence);
        var availableEfficiencies = DimSpecDataProvider.GetDefaultEfficiencyClasses(seriesId).ToList();
        return availableEfficiencies.Any() ? availableEfficiencies.First() : null;
    }

    private GearLubricant? GetDefault4GearLubricant(SizerAxis axis)
    {
        // Lubricants are keyed by the selected gearbox series, not the motor series used by the
        // other default lookups.
        var series = MotorDeviceFactoryHelper.GetSelectedGearboxSeries(axis, PortfolioPersistence);
        var gearLubricants = DimSpecDataProvider.GetDefaultGearLubricants(series).ToList();
        return gearLubricants.Any() ? gearLubricants.First() : null;
    }

    /// <summary>
    /// Servo-like motors are sorted by gearbox size and allow any inertia class and any rated
    /// speed. Each is stored as a one-element list.
    /// </summary>
    private void SetDefaultProperties4Synchronous(SizerMotor motor)
    {
        MotorPersistence.SetBaseTypeListSortingCriteria(motor,
            MotorEnumPersistenceMapper.ToPersisted(SortingCriteria.GearboxSize));
        MotorPersistence.SetInertiaClasses(motor,
            new List<PersistedInertiaClass>() { MotorEnumPersistenceMapper.ToPersisted(InertiaClass.Any) });
        MotorPersistence.SetRatedSpeeds(motor,
            new List<PersistedRatedSpeed>() { MotorEnumPersistenceMapper.ToPersisted(RatedSpeed.Any) });
    }

    private void SetDefaultProperties4MainsMotorAtConverter(SizerAxis axis, SizerMotor motor)
    {
        //legacy code determines the default value of temperature class via the explosion protection settings
        var tempClass = PortfolioPersistence.GetExplosionProtectionDust(axis) != PersistedExplosionProtectionDust.None
                        || PortfolioPersistence.GetExplosionProtectionGas(axis) !=
                        PersistedExplosionProtectionGas.None
            ? TemperatureClass.B80K
            : TemperatureClass.F105K;
        // B80K is chosen when either dust or gas explosion protection is set to something other
        // than None. Only when both are None does the default stay at F105K.
        MotorPersistence.SetTemperatureClass(motor, MotorEnumPersistenceMapper.ToPersisted(tempClass));

        MotorPersistence.SetBaseTypeListSortingCriteria(motor,
            MotorEnumPersistenceMapper.ToPersisted(SortingCriteria.GearboxSize));

        // Windings are stored only when a pole/speed/frequency default exists and that default
        // yields a motor frequency selection. When either is missing, no winding is written.
        var defaultPolesAndSpeedFreq = GetDefault4PoleSpeedFrequencySelection(axis);
        if (defaultPolesAndSpeedFreq.HasValue)
        {
            MotorPersistence.SetPoleSpeedFrequencySelection(motor,
                MotorEnumPersistenceMapper.ToPersisted(defaultPolesAndSpeedFreq.Value));
            var motorFeqSelection = defaultPolesAndSpeedFreq.Value.GetMotorFrequencySelection();
            if (motorFeqSelection.HasValue)
            {
                var defaultWinding = GetDefault4WindingSelection(axis);
                if (defaultWinding.HasValue)
                {
                    MotorPersistence.SetWindingsSelection(motor,
                        MotorEnumPersistenceMapper.ToPersisted(defaultWinding.Value));
                }
            }
        }

        // The efficiency class is looked up independently of the pole and winding defaults, so it
        // can be set even when those are not.
        var defaultEfficiencyClass = GetDefault4EfficiencyClass(axis);
        if (defaultEfficiencyClass.HasValue)
        {
            MotorPersistence.SetRequiredEnergyEfficiency(motor,
                MotorEnumPersistenceMapper.ToPersisted(defaultEfficiencyClass.Value));
        }
    }

    /// <summary>
    /// The stored filter has one selection criterion and empty range and text criteria lists.
    /// </summary>
    private void SetDefaultProductFilter(SizerMotor motor)
    {
        FilterPersistence.StoreFilters(
            motor,
            ProductFilterSettingsMapper.ToPersisted(new ProductFilterSettings(GetSelectionFilterCriteria(),
                new List<RangeFilterCriteria>(), new List<PureTextFilterCriteria>())));
    }

    /// <summary>
    /// A new list is built on every call, so each motor's filter settings get their own instances.
    /// </summary>
    private static List<SelectionFilterCriteria> GetSelectionFilterCriteria()
    {
        List<string> definedSelectionsIds = ["ID_suitable"];
        List<SelectionFilterCriteria> defaultSelectionFilterCriteriaList =
        [
            new SelectionFilterCriteria("ID_Suitability", definedSelectionsIds)
        ];
        return defaultSelectionFilterCriteriaList;
    }
}
