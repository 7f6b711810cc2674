/*
 * Graph keys for motor and gearbox selection: base type identifiers, required gearbox and
 * operating settings, filters and sorting, cooling and linear motor options, simple selection
 * factors and migration values. Most values come from nameof and equal their identifiers. Several
 * are literals that differ from the name, such as OrdNmb_Basetype or ATEXlabel, so renaming those
 * constants leaves the key text as it is. Because the values are const, consumers compile them in
 * and must be rebuilt after a change.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Motor;

public static class MotorGraphPropertyNames
{
    /// <summary>
    /// Both DataId keys are nameof values, unlike the literal keys that follow.
    /// </summary>
    public const string DataIdShortOptionsBaseType = nameof(DataIdShortOptionsBaseType);
    public const string DataIdOrderNumberBaseType = nameof(DataIdOrderNumberBaseType);
    /// <summary>
    /// These three literals use shortened, underscored prefixes, so the key is OrdNmb_Basetype
    /// rather than the constant name.
    /// </summary>
    public const string OrderNumberBasetype = "OrdNmb_Basetype";
    public const string OrderNumberGearboxAdapterRaw = "OrdNmb_GearboxAdapter_Raw";
    public const string ProductFamilyBasetype = "ProdFam_Basetype";

    public const string IsGeared = nameof(IsGeared);

    public const string BrakeRequiredFlag = nameof(BrakeRequiredFlag);
    
    public const string DynamicBrakeCheck = nameof(DynamicBrakeCheck);

    public const string RequiredEnergyEfficiency = nameof(RequiredEnergyEfficiency);
    public const string RequiredMountingPosition = nameof(RequiredMountingPosition);
    public const string RequiredOutputSide = nameof(RequiredOutputSide);
    public const string RequiredGearboxType = nameof(RequiredGearboxType);
    public const string RequiredMonorail = nameof(RequiredMonorail);
    public const string DailyOperatingTime = nameof(DailyOperatingTime);
    public const string RequiredServiceFactor = nameof(RequiredServiceFactor);
    /// <summary>
    /// Each Override key is a separate entry beside its base key, RequiredOperatingFrequency or
    /// RequiredServiceFactor.
    /// </summary>
    public const string RequiredOperatingFrequencyOverride = nameof(RequiredOperatingFrequencyOverride);
    public const string RequiredServiceFactorOverride = nameof(RequiredServiceFactorOverride);
    public const string RequiredOperatingFrequency = nameof(RequiredOperatingFrequency);
    public const string BaseTypeListSortingCriteria = nameof(BaseTypeListSortingCriteria);
    public const string OptimalGearRatioOnly = nameof(OptimalGearRatioOnly);
    /// <summary>
    /// The constants marked Deprecated hold plain literals. GearboxCategoryDeprecated has the same
    /// value as MotorStoragePropertyNames.GearboxCategory.
    /// </summary>
    public const string MotorFrequencyDeprecated = "MotorFrequency";
    public const string GearLubricant = nameof(GearLubricant);
    public const string GearBoxRating = nameof(GearBoxRating);
    /// <summary>
    /// Has the same text as the MotorSolution key in Motor.Alien.MotorGraphPropertyNames.
    /// </summary>
    public const string MotorSolution = nameof(MotorSolution);
    public const string GearboxCategoryDeprecated = "GearboxCategory";
    public const string GearboxCoupling = nameof(GearboxCoupling);
    public const string ReluctanceOptimizedFor = nameof(ReluctanceOptimizedFor);
    public const string MotorConnection = nameof(MotorConnection);
    public const string PoleSpeedFrequencySelection = nameof(PoleSpeedFrequencySelection);
    public const string WindingsSelection = nameof(WindingsSelection);
    public const string TemperatureClass = nameof(TemperatureClass);
    public const string SpeedRange = nameof(SpeedRange);
    public const string InverterMounting = nameof(InverterMounting);
    public const string InverterMountingOfProduct = nameof(InverterMountingOfProduct);
    public const string PulseFrequency = nameof(PulseFrequency);
    public const string DaisyChainSupply = nameof(DaisyChainSupply);
    public const string DriveSystemBrakingResistorCustomSolution = nameof(DriveSystemBrakingResistorCustomSolution);
    public const string InertiaClasses = nameof(InertiaClasses);
    public const string RatedSpeeds = nameof(RatedSpeeds);
    public const string CoolingMethods = nameof(CoolingMethods);
    public const string CoolingMethodLinear = nameof(CoolingMethodLinear);
    public const string PrecisionCoolerNeeded = nameof(PrecisionCoolerNeeded);
    public const string SecondarySectionConfiguration = nameof(SecondarySectionConfiguration);
    public const string MaxTraversingDistance = nameof(MaxTraversingDistance);
    public const string HeatSinkProfilesNeeded = nameof(HeatSinkProfilesNeeded);
    public const string AirGap = nameof(AirGap);
    
    /// <summary>
    /// The simple selection factor keys use underscored literals.
    /// SimpleSelection_OverloadChangeable also keeps the underscore in its constant name.
    /// </summary>
    public const string SimpleSelectionBaseloadSpeedFactor = "SimpleSelection_BaseloadSpeedFactor";
    public const string SimpleSelectionBaseloadTorqueFactor = "SimpleSelection_BaseloadTorqueFactor";
    public const string SimpleSelectionOverloadSpeedFactor = "SimpleSelection_OverloadSpeedFactor";
    public const string SimpleSelectionOverloadTorqueFactor = "SimpleSelection_OverloadTorqueFactor";
    public const string SimpleSelection_OverloadChangeable = "SimpleSelection_OverloadChangeable";
    public const string InertiaRatioLimit = nameof(InertiaRatioLimit);

    public const string AssumedMotorCableLength = nameof(AssumedMotorCableLength);
    
    /// <summary>
    /// Required, because there is a vShip Version where the motorPower is not stored in MachineDataParControl.
    /// On migration, the values are written to SummaryGraph.
    /// This properties are required in BusinessLogic.Motor
    /// </summary>
    public const string MotorRatedPowerForMigration = "MotorRatedPower";
    /// <summary>
    /// Its literal drops the ForMigration suffix, matching the pattern of
    /// MotorRatedPowerForMigration above.
    /// </summary>
    public const string MotorRatedSpeedForMigration = "MotorRatedSpeed";
    public const string IsDriveTrain = nameof(IsDriveTrain);
    /// <summary>
    /// The ATEX keys use literals with their own casing, ATEXlabel and ATEXcode, which differs from
    /// the constant names.
    /// </summary>
    public const string AtexLabel = "ATEXlabel";
    public const string AtexCode = "ATEXcode";
}
