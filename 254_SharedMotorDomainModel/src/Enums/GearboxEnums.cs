namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// The different gear lubricant used as filling for gearboxes
/// </summary>
//prettier-ignore
[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enums_GearLubricant))]
public enum GearLubricant
{
    /// <summary>
    /// standard industrial gear lubricant
    /// </summary>
    Standard,

    /// <summary>
    /// food quality gear lubricant for food or consumer product processing environments
    /// </summary>
    FoodQuality
}

/// <summary>
/// Rating Criteria for the gearbox
/// </summary>
public enum GearBoxRating
{
    /// <summary>
    /// Values start at 1, so default(GearBoxRating) names neither criterion.
    /// </summary>
    EnduranceStrength = 1,
    FatigueStrength = 2
}

/// <summary>
/// The type of output of the gearboxes
/// </summary>
//prettier-ignore
[TsDataDictionaryType(nameof(ITranslationData.Enum.Motor_AdviceZero_Response_GearBox_GearBoxOutputType))]
public enum GearboxOutputType
{
    /// <summary>
    /// Shaft is 0, so an unset output type reads as Shaft.
    /// </summary>
    Shaft,

    Flange
}

/// <summary>
/// Bearing types for gearboxes
/// </summary>
//prettier-ignore
[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enums_GearboxBearingType))]
public enum GearboxBearingType
{
    /// <summary>
    /// Sliding is 0, so an unset bearing type reads as Sliding.
    /// </summary>
    Sliding,

    Rolling
}

/// <summary>
/// Stage type for gearboxes
/// </summary>
//prettier-ignore
[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enums_GearboxStageType))]
public enum GearboxStageType
{
    /// <summary>
    /// Planetary is 0, so an unset stage type reads as Planetary.
    /// </summary>
    Planetary,

    /// <summary>
    /// Crown gearbox stage (only wormgears currently)
    /// </summary>
    Crown
}

/// <summary>
/// External type of gearbox
/// If a value of this enum is used, its name can not be changed because it is used in the equality of gearbox types (OWDIM-723)
/// </summary>
//prettier-ignore
[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enums_GearboxType))]
public enum GearboxType
{
    /// <summary>
    /// UNKNOWN 0 is the default. Every type has an explicit value, so a new type takes the next
    /// free number, 12, without shifting existing ones.
    /// </summary>
    UNKNOWN = 0,

    /// <summary>
    /// helical gear box
    /// </summary>
    Helical = 1,

    /// <summary>
    /// parallel shaft gear box
    /// </summary>
    ParallelShaft = 2,

    /// <summary>
    /// bevel helical gear box
    /// </summary>
    BevelHelical = 3,

    /// <summary>
    /// helical micro worm gear box
    /// </summary>
    HelicalWorm = 4,

    /// <summary>
    /// cooling tower gear box
    /// </summary>
    CoolingTower = 5,
    
    /// <summary>
    /// electrified monorail gear box
    /// </summary>
    ElectrifiedMonorail = 6,

    /// <summary>
    /// worm gear box
    /// </summary>
    Worm = 7,

    /// <summary>
    /// Planetary gearbox according to the Siemens Hamburg licence standards
    /// </summary>
    Planetary = 8,

    /// <summary>
    /// Precision planetary gearboxes of the Siemens Hamburg licence standards
    /// </summary>
    PrecisionPlanetary = 9,
    
    RightAnglePlanetary = 10,

    PrecisionRightAnglePlanetary = 11,

    // The VDI gear box (255 DimensioningSpecificationChecks)
    VdiBoxQr = 19
}
