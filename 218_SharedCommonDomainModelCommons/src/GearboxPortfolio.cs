namespace Shared.Common.DomainModel.Commons;

using System;

using Enums;

/// <summary>
/// Gearbox options of a drive. The six settable properties are the stored state. Every MotorTypeIs
/// flag is derived from them and is not stored.
/// </summary>
public sealed class GearboxPortfolio : EqualityComparerBase<GearboxPortfolio>, IGearboxPortfolio, IEquatable<GearboxPortfolio>, ICloneable<GearboxPortfolio>
{
    /// <summary>
    /// Every other MotorTypeIs flag requires IsEnabled, so a disabled portfolio reports only this
    /// one as true.
    /// </summary>
    public bool MotorTypeIsNonGearedMotor => !IsEnabled;

    /// <summary>
    /// Covers direct-coupled standard gearboxes and the planetary categories. Flange-coupled
    /// standard gearboxes fall under MotorTypeIsAdapterGearBoxMotor instead.
    /// </summary>
    public bool MotorTypeIsDirectGearBoxMotor => MotorTypeIsStandardDirectGearBoxMotor || MotorTypeIsPlanetaryDirectGearBoxMotor;

    /// <summary>
    /// Returns true if the selected gearbox is a standard adaptor gearbox motor.
    /// </summary>
    public bool MotorTypeIsAdapterGearBoxMotor => IsEnabled && Coupling == GearboxCoupling.Flange && GearboxCategory == GearboxCategory.Standard;

    /// <summary>
    /// Returns true if the selected gearbox is a planetary gearbox motor or MPP.
    /// </summary>
    public bool MotorTypeIsPlanetaryDirectGearBoxMotor => IsEnabled && (GearboxCategory == GearboxCategory.Planetary || GearboxCategory == GearboxCategory.ExtraLowVoltageServo);

    /// <summary>
    /// Returns true if the selected gearbox is a systemic planetary gearbox which has systemic data (Planetary gearboxes - 62, 64 and 66 are systemic, but ELVS - 68 is non systemic)
    /// </summary>
    public bool MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData => IsEnabled && GearboxCategory == GearboxCategory.Planetary;

    /// <summary>
    /// Returns true if the selected gearbox is a catalog helical bevel gearbox motor.
    /// </summary>
    public bool MotorTypeIsStandardDirectGearBoxMotor => IsEnabled && GearboxCategory == GearboxCategory.Standard && Coupling == GearboxCoupling.Direct;

    /// <summary>
    /// True if gearbox used by the drive
    /// </summary>
    public bool IsEnabled { get; set; }

    /// <summary>
    /// True if planetary gearbox is enabled in portfolio
    /// </summary>
    public bool IsPlanetaryEnabled { get; set; }

    /// <summary>
    /// Coupling type
    /// </summary>
    public GearboxCoupling Coupling { get; set; }

    /// <summary>
    /// Gearbox category: standard or planetary
    /// </summary>
    public GearboxCategory GearboxCategory { get; set; }

    public GearboxOutputDirection GearboxOutputDirection { get; set; }

    /// <summary>
    /// Gearbox planetary category: normal or high performance shaft
    /// </summary>
    public GearboxPlanetaryCategory GearboxPlanetaryCategory { get; set; }

    /// <summary>
    /// With these defaults the drive has no gearbox, so only MotorTypeIsNonGearedMotor is true.
    /// Coupling and category already hold the values a later enable would commonly start from.
    /// </summary>
    public GearboxPortfolio()
    {
        IsEnabled = false;
        IsPlanetaryEnabled = false;
        Coupling = GearboxCoupling.Direct;
        GearboxCategory = GearboxCategory.Standard;
        GearboxOutputDirection = GearboxOutputDirection.Any;
        GearboxPlanetaryCategory = GearboxPlanetaryCategory.Any;
    }

    public GearboxPortfolio(bool isEnabled, bool isPlanetaryEnabled, GearboxCoupling coupling, GearboxCategory gearboxCategory, GearboxOutputDirection gearboxOutputDirection, GearboxPlanetaryCategory gearboxPlanetaryCategory)
    {
        IsEnabled = isEnabled;
        IsPlanetaryEnabled = isPlanetaryEnabled;
        Coupling = coupling;
        GearboxCategory = gearboxCategory;
        GearboxOutputDirection = gearboxOutputDirection;
        GearboxPlanetaryCategory = gearboxPlanetaryCategory;
    }

    public override bool Equals(object obj) => Equals(obj as GearboxPortfolio);

    /// <summary>
    /// Compares all six stored properties. A property added later must also go into GetHashCode and
    /// Clone, or copies and dictionary lookups drift apart.
    /// </summary>
    public bool Equals(GearboxPortfolio other) => other is not null &&
                                           IsEnabled == other.IsEnabled &&
                                           IsPlanetaryEnabled == other.IsPlanetaryEnabled &&
                                           Coupling == other.Coupling &&
                                           GearboxCategory == other.GearboxCategory &&
                                           GearboxOutputDirection == other.GearboxOutputDirection &&
                                           GearboxPlanetaryCategory == other.GearboxPlanetaryCategory;

    public override int GetHashCode() => HashCode.Combine(IsEnabled, IsPlanetaryEnabled, Coupling, GearboxCategory, GearboxOutputDirection, GearboxPlanetaryCategory);

    /// <summary>
    /// A field-by-field copy. Every value is an enum or a bool, so the copy shares no state with
    /// the original.
    /// </summary>
    public GearboxPortfolio Clone() => new()
    {
        IsEnabled = IsEnabled,
        IsPlanetaryEnabled = IsPlanetaryEnabled,
        Coupling = Coupling,
        GearboxCategory = GearboxCategory,
        GearboxOutputDirection = GearboxOutputDirection,
        GearboxPlanetaryCategory = GearboxPlanetaryCategory,
    };
}
