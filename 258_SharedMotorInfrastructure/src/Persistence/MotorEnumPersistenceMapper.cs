using System.Diagnostics;

using Shared.Common.DomainModel.Commons.Enums;

using DomainEnums = Shared.Motor.DomainModel.Enums;
using Persisted = Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;

namespace Shared.Motor.Infrastructure.Persistence;

/// <summary>
/// Static, so its methods can be used as extension methods on both the domain and the persisted
/// enum types. The overload is chosen by the static type of the receiver: a nullable receiver binds
/// to the null-propagating overload and a plain value binds to the switch overload. Because every
/// mapping names both sides explicitly, renaming or renumbering a member on one side without
/// updating its arms here breaks the build or throws at runtime. It never silently yields a wrong
/// member.
/// </summary>
public static class MotorEnumPersistenceMapper
{
    /// <summary>
    /// Null in gives null out. For a non-null value, source.Value has the non-nullable type, so the
    /// call below binds to the switch overload rather than back to this method, and there is no
    /// recursion. Example: a null PersistedSortingCriteria? returns null without reaching the
    /// switch.
    /// </summary>
    public static DomainEnums.SortingCriteria? ToDomain(this Persisted.PersistedSortingCriteria? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Maps each persisted sorting criterion to the domain member of the same name. The arms match
    /// on named constants, not on underlying integers, so the persisted enum can keep its own
    /// numbering without affecting the domain side.
    /// </summary>
    public static DomainEnums.SortingCriteria ToDomain(this Persisted.PersistedSortingCriteria source)
    {
        // Arm order does not change the result because each arm is a distinct constant pattern;
        // the compiler rejects a repeated arm as already handled. The discard arm catches any
        // value that is not one of the listed names. For example, (PersistedSortingCriteria)999
        // reaches it, and the message shows the number, because enum formatting prints the raw
        // integer for undefined values.
        return source switch
        {
            Persisted.PersistedSortingCriteria.UNKNOWN => DomainEnums.SortingCriteria.UNKNOWN,
            Persisted.PersistedSortingCriteria.MotorPower => DomainEnums.SortingCriteria.MotorPower,
            Persisted.PersistedSortingCriteria.GearboxSize => DomainEnums.SortingCriteria.GearboxSize,
            Persisted.PersistedSortingCriteria.RatedTorque => DomainEnums.SortingCriteria.RatedTorque,
            Persisted.PersistedSortingCriteria.StaticTorque => DomainEnums.SortingCriteria.StaticTorque,
            Persisted.PersistedSortingCriteria.RatedPower => DomainEnums.SortingCriteria.RatedPower,
            Persisted.PersistedSortingCriteria.MotorSize => DomainEnums.SortingCriteria.MotorSize,
            Persisted.PersistedSortingCriteria.PowerDensity => DomainEnums.SortingCriteria.PowerDensity,
            Persisted.PersistedSortingCriteria.RatedForce => DomainEnums.SortingCriteria.RatedForce,
            Persisted.PersistedSortingCriteria.StaticForce => DomainEnums.SortingCriteria.StaticForce,
            Persisted.PersistedSortingCriteria.FrameSize => DomainEnums.SortingCriteria.FrameSize,
            Persisted.PersistedSortingCriteria.Weight => DomainEnums.SortingCriteria.Weight,
            Persisted.PersistedSortingCriteria.InertiaClass => DomainEnums.SortingCriteria.InertiaClass,
            Persisted.PersistedSortingCriteria.Length => DomainEnums.SortingCriteria.Length,
            Persisted.PersistedSortingCriteria.InputVoltage => DomainEnums.SortingCriteria.InputVoltage,
            Persisted.PersistedSortingCriteria.DesignNoLDM => DomainEnums.SortingCriteria.DesignNoLDM,
            Persisted.PersistedSortingCriteria.NoFlowUnits => DomainEnums.SortingCriteria.NoFlowUnits,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedSortingCriteria? ToPersisted(this DomainEnums.SortingCriteria? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Inverse of the persisted-to-domain mapping. A member that exists in the domain enum but has
    /// no arm here compiles, because the discard arm keeps the switch exhaustive, but it throws
    /// UnreachableException the first time it is saved. Adding a domain member therefore also needs
    /// a new arm here and a matching persisted member.
    /// </summary>
    public static Persisted.PersistedSortingCriteria ToPersisted(this DomainEnums.SortingCriteria source)
    {
        return source switch
        {
            DomainEnums.SortingCriteria.UNKNOWN => Persisted.PersistedSortingCriteria.UNKNOWN,
            DomainEnums.SortingCriteria.MotorPower => Persisted.PersistedSortingCriteria.MotorPower,
            DomainEnums.SortingCriteria.GearboxSize => Persisted.PersistedSortingCriteria.GearboxSize,
            DomainEnums.SortingCriteria.RatedTorque => Persisted.PersistedSortingCriteria.RatedTorque,
            DomainEnums.SortingCriteria.StaticTorque => Persisted.PersistedSortingCriteria.StaticTorque,
            DomainEnums.SortingCriteria.RatedPower => Persisted.PersistedSortingCriteria.RatedPower,
            DomainEnums.SortingCriteria.MotorSize => Persisted.PersistedSortingCriteria.MotorSize,
            DomainEnums.SortingCriteria.PowerDensity => Persisted.PersistedSortingCriteria.PowerDensity,
            DomainEnums.SortingCriteria.RatedForce => Persisted.PersistedSortingCriteria.RatedForce,
            DomainEnums.SortingCriteria.StaticForce => Persisted.PersistedSortingCriteria.StaticForce,
            DomainEnums.SortingCriteria.FrameSize => Persisted.PersistedSortingCriteria.FrameSize,
            DomainEnums.SortingCriteria.Weight => Persisted.PersistedSortingCriteria.Weight,
            DomainEnums.SortingCriteria.InertiaClass => Persisted.PersistedSortingCriteria.InertiaClass,
            DomainEnums.SortingCriteria.Length => Persisted.PersistedSortingCriteria.Length,
            DomainEnums.SortingCriteria.InputVoltage => Persisted.PersistedSortingCriteria.InputVoltage,
            DomainEnums.SortingCriteria.DesignNoLDM => Persisted.PersistedSortingCriteria.DesignNoLDM,
            DomainEnums.SortingCriteria.NoFlowUnits => Persisted.PersistedSortingCriteria.NoFlowUnits,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating entry for efficiency classes read from storage; an absent stored value
    /// stays absent in the domain instead of being turned into Any or None.
    /// </summary>
    public static DomainEnums.EfficiencyClass? ToDomain(this Persisted.PersistedEfficiencyClass? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Any and None are ordinary members here with their own arms, so they map like every other
    /// value and carry no special handling in this method. The remaining arms pair regional class
    /// names one to one. Every name on the persisted side must exist on the domain side, or this
    /// switch does not compile.
    /// </summary>
    public static DomainEnums.EfficiencyClass ToDomain(this Persisted.PersistedEfficiencyClass source)
    {
        return source switch
        {
            Persisted.PersistedEfficiencyClass.Any => DomainEnums.EfficiencyClass.Any,
            Persisted.PersistedEfficiencyClass.None => DomainEnums.EfficiencyClass.None,
            Persisted.PersistedEfficiencyClass.IE1 => DomainEnums.EfficiencyClass.IE1,
            Persisted.PersistedEfficiencyClass.IE2 => DomainEnums.EfficiencyClass.IE2,
            Persisted.PersistedEfficiencyClass.IE3 => DomainEnums.EfficiencyClass.IE3,
            Persisted.PersistedEfficiencyClass.IE4 => DomainEnums.EfficiencyClass.IE4,
            Persisted.PersistedEfficiencyClass.IE5 => DomainEnums.EfficiencyClass.IE5,
            Persisted.PersistedEfficiencyClass.NemaStd => DomainEnums.EfficiencyClass.NemaStd,
            Persisted.PersistedEfficiencyClass.NemaHigh => DomainEnums.EfficiencyClass.NemaHigh,
            Persisted.PersistedEfficiencyClass.NemaPrem => DomainEnums.EfficiencyClass.NemaPrem,
            Persisted.PersistedEfficiencyClass.NemaSuperPrem => DomainEnums.EfficiencyClass.NemaSuperPrem,
            Persisted.PersistedEfficiencyClass.ChinaGrade1 => DomainEnums.EfficiencyClass.ChinaGrade1,
            Persisted.PersistedEfficiencyClass.ChinaGrade2 => DomainEnums.EfficiencyClass.ChinaGrade2,
            Persisted.PersistedEfficiencyClass.ChinaGrade3 => DomainEnums.EfficiencyClass.ChinaGrade3,
            Persisted.PersistedEfficiencyClass.ChinaGrade4 => DomainEnums.EfficiencyClass.ChinaGrade4,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Domain-to-persisted counterpart for optional efficiency classes; it returns null only when
    /// the input is null, never for Any or None, which are real members.
    /// </summary>
    public static Persisted.PersistedEfficiencyClass? ToPersisted(this DomainEnums.EfficiencyClass? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Same name-for-name pairing as the reverse direction, in the same arm order. A value outside
    /// the named members throws rather than being stored under a default.
    /// </summary>
    public static Persisted.PersistedEfficiencyClass ToPersisted(this DomainEnums.EfficiencyClass source)
    {
        return source switch
        {
            DomainEnums.EfficiencyClass.Any => Persisted.PersistedEfficiencyClass.Any,
            DomainEnums.EfficiencyClass.None => Persisted.PersistedEfficiencyClass.None,
            DomainEnums.EfficiencyClass.IE1 => Persisted.PersistedEfficiencyClass.IE1,
            DomainEnums.EfficiencyClass.IE2 => Persisted.PersistedEfficiencyClass.IE2,
            DomainEnums.EfficiencyClass.IE3 => Persisted.PersistedEfficiencyClass.IE3,
            DomainEnums.EfficiencyClass.IE4 => Persisted.PersistedEfficiencyClass.IE4,
            DomainEnums.EfficiencyClass.IE5 => Persisted.PersistedEfficiencyClass.IE5,
            DomainEnums.EfficiencyClass.NemaStd => Persisted.PersistedEfficiencyClass.NemaStd,
            DomainEnums.EfficiencyClass.NemaHigh => Persisted.PersistedEfficiencyClass.NemaHigh,
            DomainEnums.EfficiencyClass.NemaPrem => Persisted.PersistedEfficiencyClass.NemaPrem,
            DomainEnums.EfficiencyClass.NemaSuperPrem => Persisted.PersistedEfficiencyClass.NemaSuperPrem,
            DomainEnums.EfficiencyClass.ChinaGrade1 => Persisted.PersistedEfficiencyClass.ChinaGrade1,
            DomainEnums.EfficiencyClass.ChinaGrade2 => Persisted.PersistedEfficiencyClass.ChinaGrade2,
            DomainEnums.EfficiencyClass.ChinaGrade3 => Persisted.PersistedEfficiencyClass.ChinaGrade3,
            DomainEnums.EfficiencyClass.ChinaGrade4 => Persisted.PersistedEfficiencyClass.ChinaGrade4,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Unwraps an optional persisted pole, speed and frequency selection. Null returns null;
    /// anything else is handed to the switch overload and can throw there.
    /// </summary>
    public static DomainEnums.PoleSpeedFrequencySelection? ToDomain(this Persisted.PersistedPoleSpeedFrequencySelection? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Maps selection codes purely by identifier; the numbers inside the member names are never
    /// parsed or computed. Two members that share a prefix but differ in suffix, such as
    /// PSF_4_1800_60 and PSF_4_1800_60_50HzPower, stay distinct because each has its own arm.
    /// </summary>
    public static DomainEnums.PoleSpeedFrequencySelection ToDomain(this Persisted.PersistedPoleSpeedFrequencySelection source)
    {
        // The arms are not in numeric order, and some later additions sit at the end, but order is
        // irrelevant to matching. When adding a selection, put an arm here and in ToPersisted, or
        // the new value throws on load or save.
        return source switch
        {
            Persisted.PersistedPoleSpeedFrequencySelection.UNKNOWN => DomainEnums.PoleSpeedFrequencySelection.UNKNOWN,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_1500_50 => DomainEnums.PoleSpeedFrequencySelection.PSF_4_1500_50,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_1800_60 => DomainEnums.PoleSpeedFrequencySelection.PSF_4_1800_60,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_1800_60_50HzPower => DomainEnums.PoleSpeedFrequencySelection.PSF_4_1800_60_50HzPower,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_2610_87 => DomainEnums.PoleSpeedFrequencySelection.PSF_4_2610_87,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_3120_104 => DomainEnums.PoleSpeedFrequencySelection.PSF_4_3120_104,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_3120_104_87HzPower => DomainEnums.PoleSpeedFrequencySelection.PSF_4_3120_104_87HzPower,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_2_3000_50 => DomainEnums.PoleSpeedFrequencySelection.PSF_2_3000_50,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_2_3600_60 => DomainEnums.PoleSpeedFrequencySelection.PSF_2_3600_60,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_2_3600_60_50HzPower => DomainEnums.PoleSpeedFrequencySelection.PSF_2_3600_60_50HzPower,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1000_50 => DomainEnums.PoleSpeedFrequencySelection.PSF_6_1000_50,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1740_87 => DomainEnums.PoleSpeedFrequencySelection.PSF_6_1740_87,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1200_60 => DomainEnums.PoleSpeedFrequencySelection.PSF_6_1200_60,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1200_60_50HzPower => DomainEnums.PoleSpeedFrequencySelection.PSF_6_1200_60_50HzPower,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_2080_104 => DomainEnums.PoleSpeedFrequencySelection.PSF_6_2080_104,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_2080_104_87HzPower => DomainEnums.PoleSpeedFrequencySelection.PSF_6_2080_104_87HzPower,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_750_50 => DomainEnums.PoleSpeedFrequencySelection.PSF_8_750_50,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_1305_87 => DomainEnums.PoleSpeedFrequencySelection.PSF_8_1305_87,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_900_60 => DomainEnums.PoleSpeedFrequencySelection.PSF_8_900_60,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_900_60_50HzPower => DomainEnums.PoleSpeedFrequencySelection.PSF_8_900_60_50HzPower,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_1560_104 => DomainEnums.PoleSpeedFrequencySelection.PSF_8_1560_104,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_1560_104_87HzPower => DomainEnums.PoleSpeedFrequencySelection.PSF_8_1560_104_87HzPower,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_2_5220_87 => DomainEnums.PoleSpeedFrequencySelection.PSF_2_5220_87,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1500_75 => DomainEnums.PoleSpeedFrequencySelection.PSF_6_1500_75,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_3000_150 => DomainEnums.PoleSpeedFrequencySelection.PSF_6_3000_150,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_1500_100 => DomainEnums.PoleSpeedFrequencySelection.PSF_8_1500_100,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_3000_200 => DomainEnums.PoleSpeedFrequencySelection.PSF_8_3000_200,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1800_90 => DomainEnums.PoleSpeedFrequencySelection.PSF_6_1800_90,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_3600_180 => DomainEnums.PoleSpeedFrequencySelection.PSF_6_3600_180,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_1800_120 => DomainEnums.PoleSpeedFrequencySelection.PSF_8_1800_120,
            Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_3600_240 => DomainEnums.PoleSpeedFrequencySelection.PSF_8_3600_240,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain selection to optional persisted selection; null short-circuits before the
    /// switch, so the switch never sees a missing value.
    /// </summary>
    public static Persisted.PersistedPoleSpeedFrequencySelection? ToPersisted(this DomainEnums.PoleSpeedFrequencySelection? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Lists the same members and pairings as the persisted-to-domain switch. Keeping the two lists
    /// identical is what lets a stored selection read back as the value that was written.
    /// </summary>
    public static Persisted.PersistedPoleSpeedFrequencySelection ToPersisted(this DomainEnums.PoleSpeedFrequencySelection source)
    {
        return source switch
        {
            DomainEnums.PoleSpeedFrequencySelection.UNKNOWN => Persisted.PersistedPoleSpeedFrequencySelection.UNKNOWN,
            DomainEnums.PoleSpeedFrequencySelection.PSF_4_1500_50 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_1500_50,
            DomainEnums.PoleSpeedFrequencySelection.PSF_4_1800_60 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_1800_60,
            DomainEnums.PoleSpeedFrequencySelection.PSF_4_1800_60_50HzPower => Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_1800_60_50HzPower,
            DomainEnums.PoleSpeedFrequencySelection.PSF_4_2610_87 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_2610_87,
            DomainEnums.PoleSpeedFrequencySelection.PSF_4_3120_104 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_3120_104,
            DomainEnums.PoleSpeedFrequencySelection.PSF_4_3120_104_87HzPower => Persisted.PersistedPoleSpeedFrequencySelection.PSF_4_3120_104_87HzPower,
            DomainEnums.PoleSpeedFrequencySelection.PSF_2_3000_50 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_2_3000_50,
            DomainEnums.PoleSpeedFrequencySelection.PSF_2_3600_60 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_2_3600_60,
            DomainEnums.PoleSpeedFrequencySelection.PSF_2_3600_60_50HzPower => Persisted.PersistedPoleSpeedFrequencySelection.PSF_2_3600_60_50HzPower,
            DomainEnums.PoleSpeedFrequencySelection.PSF_6_1000_50 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1000_50,
            DomainEnums.PoleSpeedFrequencySelection.PSF_6_1740_87 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1740_87,
            DomainEnums.PoleSpeedFrequencySelection.PSF_6_1200_60 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1200_60,
            DomainEnums.PoleSpeedFrequencySelection.PSF_6_1200_60_50HzPower => Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1200_60_50HzPower,
            DomainEnums.PoleSpeedFrequencySelection.PSF_6_2080_104 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_2080_104,
            DomainEnums.PoleSpeedFrequencySelection.PSF_6_2080_104_87HzPower => Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_2080_104_87HzPower,
            DomainEnums.PoleSpeedFrequencySelection.PSF_8_750_50 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_750_50,
            DomainEnums.PoleSpeedFrequencySelection.PSF_8_1305_87 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_1305_87,
            DomainEnums.PoleSpeedFrequencySelection.PSF_8_900_60 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_900_60,
            DomainEnums.PoleSpeedFrequencySelection.PSF_8_900_60_50HzPower => Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_900_60_50HzPower,
            DomainEnums.PoleSpeedFrequencySelection.PSF_8_1560_104 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_1560_104,
            DomainEnums.PoleSpeedFrequencySelection.PSF_8_1560_104_87HzPower => Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_1560_104_87HzPower,
            DomainEnums.PoleSpeedFrequencySelection.PSF_2_5220_87 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_2_5220_87,
            DomainEnums.PoleSpeedFrequencySelection.PSF_6_1500_75 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1500_75,
            DomainEnums.PoleSpeedFrequencySelection.PSF_6_3000_150 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_3000_150,
            DomainEnums.PoleSpeedFrequencySelection.PSF_8_1500_100 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_1500_100,
            DomainEnums.PoleSpeedFrequencySelection.PSF_8_3000_200 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_3000_200,
            DomainEnums.PoleSpeedFrequencySelection.PSF_6_1800_90 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_1800_90,
            DomainEnums.PoleSpeedFrequencySelection.PSF_6_3600_180 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_6_3600_180,
            DomainEnums.PoleSpeedFrequencySelection.PSF_8_1800_120 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_1800_120,
            DomainEnums.PoleSpeedFrequencySelection.PSF_8_3600_240 => Persisted.PersistedPoleSpeedFrequencySelection.PSF_8_3600_240,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-safe wrapper for stored winding selections. A stored null becomes a domain null and is
    /// not mapped to UNKNOWN.
    /// </summary>
    public static DomainEnums.WindingsSelection? ToDomain(this Persisted.PersistedWindingsSelection? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// UNKNOWN is mapped like any other member; it is a real value that survives the trip to the
    /// domain and back. The _s and _d variants of the same number are separate members with
    /// separate arms, so they never collapse into each other.
    /// </summary>
    public static DomainEnums.WindingsSelection ToDomain(this Persisted.PersistedWindingsSelection source)
    {
        return source switch
        {
            Persisted.PersistedWindingsSelection.UNKNOWN => DomainEnums.WindingsSelection.UNKNOWN,
            Persisted.PersistedWindingsSelection.Winding_200_d => DomainEnums.WindingsSelection.Winding_200_d,
            Persisted.PersistedWindingsSelection.Winding_220_d => DomainEnums.WindingsSelection.Winding_220_d,
            Persisted.PersistedWindingsSelection.Winding_230_s => DomainEnums.WindingsSelection.Winding_230_s,
            Persisted.PersistedWindingsSelection.Winding_230_d => DomainEnums.WindingsSelection.Winding_230_d,
            Persisted.PersistedWindingsSelection.Winding_240_d => DomainEnums.WindingsSelection.Winding_240_d,
            Persisted.PersistedWindingsSelection.Winding_254_d => DomainEnums.WindingsSelection.Winding_254_d,
            Persisted.PersistedWindingsSelection.Winding_330_d => DomainEnums.WindingsSelection.Winding_330_d,
            Persisted.PersistedWindingsSelection.Winding_345_s => DomainEnums.WindingsSelection.Winding_345_s,
            Persisted.PersistedWindingsSelection.Winding_380_s => DomainEnums.WindingsSelection.Winding_380_s,
            Persisted.PersistedWindingsSelection.Winding_380_d => DomainEnums.WindingsSelection.Winding_380_d,
            Persisted.PersistedWindingsSelection.Winding_400_s => DomainEnums.WindingsSelection.Winding_400_s,
            Persisted.PersistedWindingsSelection.Winding_400_d => DomainEnums.WindingsSelection.Winding_400_d,
            Persisted.PersistedWindingsSelection.Winding_415_s => DomainEnums.WindingsSelection.Winding_415_s,
            Persisted.PersistedWindingsSelection.Winding_415_d => DomainEnums.WindingsSelection.Winding_415_d,
            Persisted.PersistedWindingsSelection.Winding_440_s => DomainEnums.WindingsSelection.Winding_440_s,
            Persisted.PersistedWindingsSelection.Winding_440_d => DomainEnums.WindingsSelection.Winding_440_d,
            Persisted.PersistedWindingsSelection.Winding_460_s => DomainEnums.WindingsSelection.Winding_460_s,
            Persisted.PersistedWindingsSelection.Winding_460_d => DomainEnums.WindingsSelection.Winding_460_d,
            Persisted.PersistedWindingsSelection.Winding_480_s => DomainEnums.WindingsSelection.Winding_480_s,
            Persisted.PersistedWindingsSelection.Winding_480_d => DomainEnums.WindingsSelection.Winding_480_d,
            Persisted.PersistedWindingsSelection.Winding_500_s => DomainEnums.WindingsSelection.Winding_500_s,
            Persisted.PersistedWindingsSelection.Winding_500_d => DomainEnums.WindingsSelection.Winding_500_d,
            Persisted.PersistedWindingsSelection.Winding_575_s => DomainEnums.WindingsSelection.Winding_575_s,
            Persisted.PersistedWindingsSelection.Winding_575_d => DomainEnums.WindingsSelection.Winding_575_d,
            Persisted.PersistedWindingsSelection.Winding_660_s => DomainEnums.WindingsSelection.Winding_660_s,
            Persisted.PersistedWindingsSelection.Winding_690_s => DomainEnums.WindingsSelection.Winding_690_s,
            Persisted.PersistedWindingsSelection.Winding_660_d => DomainEnums.WindingsSelection.Winding_660_d,
            Persisted.PersistedWindingsSelection.Winding_690_d => DomainEnums.WindingsSelection.Winding_690_d,
            Persisted.PersistedWindingsSelection.Winding_550_s => DomainEnums.WindingsSelection.Winding_550_s,
            Persisted.PersistedWindingsSelection.Winding_550_d => DomainEnums.WindingsSelection.Winding_550_d,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain winding to optional persisted winding; null in, null out, and otherwise
    /// delegation to the switch overload below.
    /// </summary>
    public static Persisted.PersistedWindingsSelection? ToPersisted(this DomainEnums.WindingsSelection? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Reverse of the winding mapping. The arm list, including the position of the 660, 690 and 550
    /// entries after 575, matches the other direction, which makes it easy to check that the two
    /// stay in step.
    /// </summary>
    public static Persisted.PersistedWindingsSelection ToPersisted(this DomainEnums.WindingsSelection source)
    {
        return source switch
        {
            DomainEnums.WindingsSelection.UNKNOWN => Persisted.PersistedWindingsSelection.UNKNOWN,
            DomainEnums.WindingsSelection.Winding_200_d => Persisted.PersistedWindingsSelection.Winding_200_d,
            DomainEnums.WindingsSelection.Winding_220_d => Persisted.PersistedWindingsSelection.Winding_220_d,
            DomainEnums.WindingsSelection.Winding_230_s => Persisted.PersistedWindingsSelection.Winding_230_s,
            DomainEnums.WindingsSelection.Winding_230_d => Persisted.PersistedWindingsSelection.Winding_230_d,
            DomainEnums.WindingsSelection.Winding_240_d => Persisted.PersistedWindingsSelection.Winding_240_d,
            DomainEnums.WindingsSelection.Winding_254_d => Persisted.PersistedWindingsSelection.Winding_254_d,
            DomainEnums.WindingsSelection.Winding_330_d => Persisted.PersistedWindingsSelection.Winding_330_d,
            DomainEnums.WindingsSelection.Winding_345_s => Persisted.PersistedWindingsSelection.Winding_345_s,
            DomainEnums.WindingsSelection.Winding_380_s => Persisted.PersistedWindingsSelection.Winding_380_s,
            DomainEnums.WindingsSelection.Winding_380_d => Persisted.PersistedWindingsSelection.Winding_380_d,
            DomainEnums.WindingsSelection.Winding_400_s => Persisted.PersistedWindingsSelection.Winding_400_s,
            DomainEnums.WindingsSelection.Winding_400_d => Persisted.PersistedWindingsSelection.Winding_400_d,
            DomainEnums.WindingsSelection.Winding_415_s => Persisted.PersistedWindingsSelection.Winding_415_s,
            DomainEnums.WindingsSelection.Winding_415_d => Persisted.PersistedWindingsSelection.Winding_415_d,
            DomainEnums.WindingsSelection.Winding_440_s => Persisted.PersistedWindingsSelection.Winding_440_s,
            DomainEnums.WindingsSelection.Winding_440_d => Persisted.PersistedWindingsSelection.Winding_440_d,
            DomainEnums.WindingsSelection.Winding_460_s => Persisted.PersistedWindingsSelection.Winding_460_s,
            DomainEnums.WindingsSelection.Winding_460_d => Persisted.PersistedWindingsSelection.Winding_460_d,
            DomainEnums.WindingsSelection.Winding_480_s => Persisted.PersistedWindingsSelection.Winding_480_s,
            DomainEnums.WindingsSelection.Winding_480_d => Persisted.PersistedWindingsSelection.Winding_480_d,
            DomainEnums.WindingsSelection.Winding_500_s => Persisted.PersistedWindingsSelection.Winding_500_s,
            DomainEnums.WindingsSelection.Winding_500_d => Persisted.PersistedWindingsSelection.Winding_500_d,
            DomainEnums.WindingsSelection.Winding_575_s => Persisted.PersistedWindingsSelection.Winding_575_s,
            DomainEnums.WindingsSelection.Winding_575_d => Persisted.PersistedWindingsSelection.Winding_575_d,
            DomainEnums.WindingsSelection.Winding_660_s => Persisted.PersistedWindingsSelection.Winding_660_s,
            DomainEnums.WindingsSelection.Winding_690_s => Persisted.PersistedWindingsSelection.Winding_690_s,
            DomainEnums.WindingsSelection.Winding_660_d => Persisted.PersistedWindingsSelection.Winding_660_d,
            DomainEnums.WindingsSelection.Winding_690_d => Persisted.PersistedWindingsSelection.Winding_690_d,
            DomainEnums.WindingsSelection.Winding_550_s => Persisted.PersistedWindingsSelection.Winding_550_s,
            DomainEnums.WindingsSelection.Winding_550_d => Persisted.PersistedWindingsSelection.Winding_550_d,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// TemperatureClass comes from the shared common enums namespace rather than the motor domain
    /// enums, so these overloads convert between the persisted type and that shared type. Null
    /// propagates unchanged.
    /// </summary>
    public static TemperatureClass? ToDomain(this Persisted.PersistedTemperatureClass? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Four named values are accepted: UNKNOWN and three classes. Any other integer stored in the
    /// persisted column reaches the discard arm and throws during mapping instead of producing an
    /// unnamed TemperatureClass.
    /// </summary>
    public static TemperatureClass ToDomain(this Persisted.PersistedTemperatureClass source)
    {
        return source switch
        {
            Persisted.PersistedTemperatureClass.UNKNOWN => TemperatureClass.UNKNOWN,
            Persisted.PersistedTemperatureClass.B80K => TemperatureClass.B80K,
            Persisted.PersistedTemperatureClass.F105K => TemperatureClass.F105K,
            Persisted.PersistedTemperatureClass.H130K => TemperatureClass.H130K,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Converts an optional shared TemperatureClass for storage; a null class stays null.
    /// </summary>
    public static Persisted.PersistedTemperatureClass? ToPersisted(this TemperatureClass? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Inverse of the temperature mapping with the same four arms. A new TemperatureClass member
    /// added in the shared namespace throws here until an arm and a persisted member are added.
    /// </summary>
    public static Persisted.PersistedTemperatureClass ToPersisted(this TemperatureClass source)
    {
        return source switch
        {
            TemperatureClass.UNKNOWN => Persisted.PersistedTemperatureClass.UNKNOWN,
            TemperatureClass.B80K => Persisted.PersistedTemperatureClass.B80K,
            TemperatureClass.F105K => Persisted.PersistedTemperatureClass.F105K,
            TemperatureClass.H130K => Persisted.PersistedTemperatureClass.H130K,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for stored inertia classes.
    /// </summary>
    public static DomainEnums.InertiaClass? ToDomain(this Persisted.PersistedInertiaClass? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Note the casing: this pair uses Unknown, not UNKNOWN, on both sides. Any is a regular
    /// member, so a stored Any reads back as domain Any and is not treated as a missing value.
    /// </summary>
    public static DomainEnums.InertiaClass ToDomain(this Persisted.PersistedInertiaClass source)
    {
        return source switch
        {
            Persisted.PersistedInertiaClass.Unknown => DomainEnums.InertiaClass.Unknown,
            Persisted.PersistedInertiaClass.Any => DomainEnums.InertiaClass.Any,
            Persisted.PersistedInertiaClass.HighDynamicLowInertia => DomainEnums.InertiaClass.HighDynamicLowInertia,
            Persisted.PersistedInertiaClass.Compact => DomainEnums.InertiaClass.Compact,
            Persisted.PersistedInertiaClass.HighInertia => DomainEnums.InertiaClass.HighInertia,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain inertia class to optional persisted one; null skips the switch.
    /// </summary>
    public static Persisted.PersistedInertiaClass? ToPersisted(this DomainEnums.InertiaClass? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// One-to-one reverse of the inertia mapping. Example: InertiaClass.Compact becomes
    /// PersistedInertiaClass.Compact; an undefined cast such as (InertiaClass)42 throws
    /// UnreachableException.
    /// </summary>
    public static Persisted.PersistedInertiaClass ToPersisted(this DomainEnums.InertiaClass source)
    {
        return source switch
        {
            DomainEnums.InertiaClass.Unknown => Persisted.PersistedInertiaClass.Unknown,
            DomainEnums.InertiaClass.Any => Persisted.PersistedInertiaClass.Any,
            DomainEnums.InertiaClass.HighDynamicLowInertia => Persisted.PersistedInertiaClass.HighDynamicLowInertia,
            DomainEnums.InertiaClass.Compact => Persisted.PersistedInertiaClass.Compact,
            DomainEnums.InertiaClass.HighInertia => Persisted.PersistedInertiaClass.HighInertia,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null stays null for stored rated speeds; non-null values go through the switch overload.
    /// </summary>
    public static DomainEnums.RatedSpeed? ToDomain(this Persisted.PersistedRatedSpeed? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Speeds are carried as named members, not numbers, so no arithmetic or unit conversion
    /// happens. Rpm1500 maps to Rpm1500 by name even if the two enums give it different underlying
    /// values.
    /// </summary>
    public static DomainEnums.RatedSpeed ToDomain(this Persisted.PersistedRatedSpeed source)
    {
        return source switch
        {
            Persisted.PersistedRatedSpeed.Unknown => DomainEnums.RatedSpeed.Unknown,
            Persisted.PersistedRatedSpeed.Any => DomainEnums.RatedSpeed.Any,
            Persisted.PersistedRatedSpeed.Rpm750 => DomainEnums.RatedSpeed.Rpm750,
            Persisted.PersistedRatedSpeed.Rpm1000 => DomainEnums.RatedSpeed.Rpm1000,
            Persisted.PersistedRatedSpeed.Rpm1500 => DomainEnums.RatedSpeed.Rpm1500,
            Persisted.PersistedRatedSpeed.Rpm2000 => DomainEnums.RatedSpeed.Rpm2000,
            Persisted.PersistedRatedSpeed.Rpm3000 => DomainEnums.RatedSpeed.Rpm3000,
            Persisted.PersistedRatedSpeed.Rpm4500 => DomainEnums.RatedSpeed.Rpm4500,
            Persisted.PersistedRatedSpeed.Rpm6000 => DomainEnums.RatedSpeed.Rpm6000,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain rated speed to optional persisted rated speed, with null passed through
    /// untouched.
    /// </summary>
    public static Persisted.PersistedRatedSpeed? ToPersisted(this DomainEnums.RatedSpeed? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Reverse rated-speed switch. Unknown and Any are kept as distinct members in storage, so a
    /// maintainer can tell an unspecified speed from an explicit "any" after a round trip.
    /// </summary>
    public static Persisted.PersistedRatedSpeed ToPersisted(this DomainEnums.RatedSpeed source)
    {
        return source switch
        {
            DomainEnums.RatedSpeed.Unknown => Persisted.PersistedRatedSpeed.Unknown,
            DomainEnums.RatedSpeed.Any => Persisted.PersistedRatedSpeed.Any,
            DomainEnums.RatedSpeed.Rpm750 => Persisted.PersistedRatedSpeed.Rpm750,
            DomainEnums.RatedSpeed.Rpm1000 => Persisted.PersistedRatedSpeed.Rpm1000,
            DomainEnums.RatedSpeed.Rpm1500 => Persisted.PersistedRatedSpeed.Rpm1500,
            DomainEnums.RatedSpeed.Rpm2000 => Persisted.PersistedRatedSpeed.Rpm2000,
            DomainEnums.RatedSpeed.Rpm3000 => Persisted.PersistedRatedSpeed.Rpm3000,
            DomainEnums.RatedSpeed.Rpm4500 => Persisted.PersistedRatedSpeed.Rpm4500,
            DomainEnums.RatedSpeed.Rpm6000 => Persisted.PersistedRatedSpeed.Rpm6000,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for stored cooling methods.
    /// </summary>
    public static DomainEnums.CoolingMethod? ToDomain(this Persisted.PersistedCoolingMethod? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Each cooling method has a separate NotAvailable member, and each of those has its own arm.
    /// The mapping keeps that distinction and never folds a NotAvailable value into its base method
    /// or the reverse.
    /// </summary>
    public static DomainEnums.CoolingMethod ToDomain(this Persisted.PersistedCoolingMethod source)
    {
        return source switch
        {
            Persisted.PersistedCoolingMethod.UNKNOWN => DomainEnums.CoolingMethod.UNKNOWN,
            Persisted.PersistedCoolingMethod.ForceVentilated => DomainEnums.CoolingMethod.ForceVentilated,
            Persisted.PersistedCoolingMethod.SelfVentilated => DomainEnums.CoolingMethod.SelfVentilated,
            Persisted.PersistedCoolingMethod.WaterCooling => DomainEnums.CoolingMethod.WaterCooling,
            Persisted.PersistedCoolingMethod.NaturalCooling => DomainEnums.CoolingMethod.NaturalCooling,
            Persisted.PersistedCoolingMethod.OpenCircuitVentilation => DomainEnums.CoolingMethod.OpenCircuitVentilation,
            Persisted.PersistedCoolingMethod.ForceVentilatedNotAvailable => DomainEnums.CoolingMethod.ForceVentilatedNotAvailable,
            Persisted.PersistedCoolingMethod.SelfVentilatedNotAvailable => DomainEnums.CoolingMethod.SelfVentilatedNotAvailable,
            Persisted.PersistedCoolingMethod.WaterCoolingNotAvailable => DomainEnums.CoolingMethod.WaterCoolingNotAvailable,
            Persisted.PersistedCoolingMethod.NaturalCoolingNotAvailable => DomainEnums.CoolingMethod.NaturalCoolingNotAvailable,
            Persisted.PersistedCoolingMethod.OpenCircuitVentilationNotAvailable => DomainEnums.CoolingMethod.OpenCircuitVentilationNotAvailable,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain cooling method to persisted; null returns null before the switch is
    /// evaluated.
    /// </summary>
    public static Persisted.PersistedCoolingMethod? ToPersisted(this DomainEnums.CoolingMethod? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    public static Persisted.PersistedCoolingMethod ToPersisted(this DomainEnums.CoolingMethod source)
    {
        return source switch
        {
            DomainEnums.CoolingMethod.UNKNOWN => Persisted.PersistedCoolingMethod.UNKNOWN,
            DomainEnums.CoolingMethod.ForceVentilated => Persisted.PersistedCoolingMethod.ForceVentilated,
            DomainEnums.CoolingMethod.SelfVentilated => Persisted.PersistedCoolingMethod.SelfVentilated,
            DomainEnums.CoolingMethod.WaterCooling => Persisted.PersistedCoolingMethod.WaterCooling,
            DomainEnums.CoolingMethod.NaturalCooling => Persisted.PersistedCoolingMethod.NaturalCooling,
            DomainEnums.CoolingMethod.OpenCircuitVentilation => Persisted.PersistedCoolingMethod.OpenCircuitVentilation,
            DomainEnums.CoolingMethod.ForceVentilatedNotAvailable => Persisted.PersistedCoolingMethod.ForceVentilatedNotAvailable,
            DomainEnums.CoolingMethod.SelfVentilatedNotAvailable => Persisted.PersistedCoolingMethod.SelfVentilatedNotAvailable,
            DomainEnums.CoolingMethod.WaterCoolingNotAvailable => Persisted.PersistedCoolingMethod.WaterCoolingNotAvailable,
            DomainEnums.CoolingMethod.NaturalCoolingNotAvailable => Persisted.PersistedCoolingMethod.NaturalCoolingNotAvailable,
            DomainEnums.CoolingMethod.OpenCircuitVentilationNotAvailable => Persisted.PersistedCoolingMethod.OpenCircuitVentilationNotAvailable,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-safe wrapper for stored connection values.
    /// </summary>
    public static DomainEnums.Connection? ToDomain(this Persisted.PersistedConnection? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Only Star and Delta have arms, and there is no unknown member to fall back on.
    /// default(PersistedConnection) maps only if zero is the value of Star or Delta; otherwise it
    /// reaches the discard arm and throws.
    /// </summary>
    public static DomainEnums.Connection ToDomain(this Persisted.PersistedConnection source)
    {
        return source switch
        {
            Persisted.PersistedConnection.Star => DomainEnums.Connection.Star,
            Persisted.PersistedConnection.Delta => DomainEnums.Connection.Delta,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain connection to persisted connection, with null passed through.
    /// </summary>
    public static Persisted.PersistedConnection? ToPersisted(this DomainEnums.Connection? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Two-arm reverse mapping. Example: Connection.Delta becomes PersistedConnection.Delta; any
    /// other integer cast to Connection throws.
    /// </summary>
    public static Persisted.PersistedConnection ToPersisted(this DomainEnums.Connection source)
    {
        return source switch
        {
            DomainEnums.Connection.Star => Persisted.PersistedConnection.Star,
            DomainEnums.Connection.Delta => Persisted.PersistedConnection.Delta,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for the stored optimization target.
    /// </summary>
    public static DomainEnums.OptimizedFor? ToDomain(this Persisted.PersistedOptimizedFor? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Two named values, Performance and EnergyEfficiency, and no unknown member. A stored value
    /// outside these two fails loudly here instead of defaulting to either.
    /// </summary>
    public static DomainEnums.OptimizedFor ToDomain(this Persisted.PersistedOptimizedFor source)
    {
        return source switch
        {
            Persisted.PersistedOptimizedFor.Performance => DomainEnums.OptimizedFor.Performance,
            Persisted.PersistedOptimizedFor.EnergyEfficiency => DomainEnums.OptimizedFor.EnergyEfficiency,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain optimization target to persisted; null stays null.
    /// </summary>
    public static Persisted.PersistedOptimizedFor? ToPersisted(this DomainEnums.OptimizedFor? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    public static Persisted.PersistedOptimizedFor ToPersisted(this DomainEnums.OptimizedFor source)
    {
        return source switch
        {
            DomainEnums.OptimizedFor.Performance => Persisted.PersistedOptimizedFor.Performance,
            DomainEnums.OptimizedFor.EnergyEfficiency => Persisted.PersistedOptimizedFor.EnergyEfficiency,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for stored speed ranges.
    /// </summary>
    public static DomainEnums.SpeedRange? ToDomain(this Persisted.PersistedSpeedRange? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Any is the only catch-all member in this enum; there is no Unknown arm. Ranges are matched
    /// by name only, so OneToEightPointSeven is not derived from any number.
    /// </summary>
    public static DomainEnums.SpeedRange ToDomain(this Persisted.PersistedSpeedRange source)
    {
        return source switch
        {
            Persisted.PersistedSpeedRange.Any => DomainEnums.SpeedRange.Any,
            Persisted.PersistedSpeedRange.OneToFive => DomainEnums.SpeedRange.OneToFive,
            Persisted.PersistedSpeedRange.OneToTen => DomainEnums.SpeedRange.OneToTen,
            Persisted.PersistedSpeedRange.OneToEightPointSeven => DomainEnums.SpeedRange.OneToEightPointSeven,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain speed range to persisted; a missing range stays missing.
    /// </summary>
    public static Persisted.PersistedSpeedRange? ToPersisted(this DomainEnums.SpeedRange? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Reverse speed-range switch with the same four arms. A domain range added without a matching
    /// arm throws when it is saved.
    /// </summary>
    public static Persisted.PersistedSpeedRange ToPersisted(this DomainEnums.SpeedRange source)
    {
        return source switch
        {
            DomainEnums.SpeedRange.Any => Persisted.PersistedSpeedRange.Any,
            DomainEnums.SpeedRange.OneToFive => Persisted.PersistedSpeedRange.OneToFive,
            DomainEnums.SpeedRange.OneToTen => Persisted.PersistedSpeedRange.OneToTen,
            DomainEnums.SpeedRange.OneToEightPointSeven => Persisted.PersistedSpeedRange.OneToEightPointSeven,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-safe wrapper for stored inverter mounting values.
    /// </summary>
    public static DomainEnums.InverterMounting? ToDomain(this Persisted.PersistedInverterMounting? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Unknown, MotorMounted and WallMounted each map to the domain member with the same name;
    /// values outside these three throw.
    /// </summary>
    public static DomainEnums.InverterMounting ToDomain(this Persisted.PersistedInverterMounting source)
    {
        return source switch
        {
            Persisted.PersistedInverterMounting.Unknown => DomainEnums.InverterMounting.Unknown,
            Persisted.PersistedInverterMounting.MotorMounted => DomainEnums.InverterMounting.MotorMounted,
            Persisted.PersistedInverterMounting.WallMounted => DomainEnums.InverterMounting.WallMounted,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain inverter mounting to persisted, with null short-circuited.
    /// </summary>
    public static Persisted.PersistedInverterMounting? ToPersisted(this DomainEnums.InverterMounting? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Reverse inverter-mounting switch. Example: InverterMounting.WallMounted becomes
    /// PersistedInverterMounting.WallMounted.
    /// </summary>
    public static Persisted.PersistedInverterMounting ToPersisted(this DomainEnums.InverterMounting source)
    {
        return source switch
        {
            DomainEnums.InverterMounting.Unknown => Persisted.PersistedInverterMounting.Unknown,
            DomainEnums.InverterMounting.MotorMounted => Persisted.PersistedInverterMounting.MotorMounted,
            DomainEnums.InverterMounting.WallMounted => Persisted.PersistedInverterMounting.WallMounted,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for stored pulse frequencies.
    /// </summary>
    public static DomainEnums.PulseFrequency? ToDomain(this Persisted.PersistedPulseFrequency? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Frequencies are matched as named members, never as numeric kHz values, so no rounding or
    /// nearest-match logic applies. A stored value between the named members throws instead of
    /// snapping to a neighbour.
    /// </summary>
    public static DomainEnums.PulseFrequency ToDomain(this Persisted.PersistedPulseFrequency source)
    {
        return source switch
        {
            Persisted.PersistedPulseFrequency.Unknown => DomainEnums.PulseFrequency.Unknown,
            Persisted.PersistedPulseFrequency.Pulse_2kHz => DomainEnums.PulseFrequency.Pulse_2kHz,
            Persisted.PersistedPulseFrequency.Pulse_4kHz => DomainEnums.PulseFrequency.Pulse_4kHz,
            Persisted.PersistedPulseFrequency.Pulse_6kHz => DomainEnums.PulseFrequency.Pulse_6kHz,
            Persisted.PersistedPulseFrequency.Pulse_8kHz => DomainEnums.PulseFrequency.Pulse_8kHz,
            Persisted.PersistedPulseFrequency.Pulse_10kHz => DomainEnums.PulseFrequency.Pulse_10kHz,
            Persisted.PersistedPulseFrequency.Pulse_12kHz => DomainEnums.PulseFrequency.Pulse_12kHz,
            Persisted.PersistedPulseFrequency.Pulse_14kHz => DomainEnums.PulseFrequency.Pulse_14kHz,
            Persisted.PersistedPulseFrequency.Pulse_16kHz => DomainEnums.PulseFrequency.Pulse_16kHz,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain pulse frequency to persisted; null passes through unchanged.
    /// </summary>
    public static Persisted.PersistedPulseFrequency? ToPersisted(this DomainEnums.PulseFrequency? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    public static Persisted.PersistedPulseFrequency ToPersisted(this DomainEnums.PulseFrequency source)
    {
        return source switch
        {
            DomainEnums.PulseFrequency.Unknown => Persisted.PersistedPulseFrequency.Unknown,
            DomainEnums.PulseFrequency.Pulse_2kHz => Persisted.PersistedPulseFrequency.Pulse_2kHz,
            DomainEnums.PulseFrequency.Pulse_4kHz => Persisted.PersistedPulseFrequency.Pulse_4kHz,
            DomainEnums.PulseFrequency.Pulse_6kHz => Persisted.PersistedPulseFrequency.Pulse_6kHz,
            DomainEnums.PulseFrequency.Pulse_8kHz => Persisted.PersistedPulseFrequency.Pulse_8kHz,
            DomainEnums.PulseFrequency.Pulse_10kHz => Persisted.PersistedPulseFrequency.Pulse_10kHz,
            DomainEnums.PulseFrequency.Pulse_12kHz => Persisted.PersistedPulseFrequency.Pulse_12kHz,
            DomainEnums.PulseFrequency.Pulse_14kHz => Persisted.PersistedPulseFrequency.Pulse_14kHz,
            DomainEnums.PulseFrequency.Pulse_16kHz => Persisted.PersistedPulseFrequency.Pulse_16kHz,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for stored daisy-chain settings.
    /// </summary>
    public static DomainEnums.DaisyChain? ToDomain(this Persisted.PersistedDaisyChain? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Modeled as a three-valued enum rather than a bool: UNKNOWN, No and Yes each survive mapping,
    /// so an unknown setting is not silently read as No.
    /// </summary>
    public static DomainEnums.DaisyChain ToDomain(this Persisted.PersistedDaisyChain source)
    {
        return source switch
        {
            Persisted.PersistedDaisyChain.UNKNOWN => DomainEnums.DaisyChain.UNKNOWN,
            Persisted.PersistedDaisyChain.No => DomainEnums.DaisyChain.No,
            Persisted.PersistedDaisyChain.Yes => DomainEnums.DaisyChain.Yes,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain daisy-chain value to persisted; null stays null, which is separate from the
    /// UNKNOWN member.
    /// </summary>
    public static Persisted.PersistedDaisyChain? ToPersisted(this DomainEnums.DaisyChain? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Reverse three-arm mapping. Example: DaisyChain.No becomes PersistedDaisyChain.No.
    /// </summary>
    public static Persisted.PersistedDaisyChain ToPersisted(this DomainEnums.DaisyChain source)
    {
        return source switch
        {
            DomainEnums.DaisyChain.UNKNOWN => Persisted.PersistedDaisyChain.UNKNOWN,
            DomainEnums.DaisyChain.No => Persisted.PersistedDaisyChain.No,
            DomainEnums.DaisyChain.Yes => Persisted.PersistedDaisyChain.Yes,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for stored gear lubricant choices.
    /// </summary>
    public static DomainEnums.GearLubricant? ToDomain(this Persisted.PersistedGearLubricant? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Standard and FoodQuality are the only named arms, and there is no unknown member. Zero or
    /// any other undefined stored value throws unless it is the value of one of these two.
    /// </summary>
    public static DomainEnums.GearLubricant ToDomain(this Persisted.PersistedGearLubricant source)
    {
        return source switch
        {
            Persisted.PersistedGearLubricant.Standard => DomainEnums.GearLubricant.Standard,
            Persisted.PersistedGearLubricant.FoodQuality => DomainEnums.GearLubricant.FoodQuality,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain lubricant to persisted; null returns null.
    /// </summary>
    public static Persisted.PersistedGearLubricant? ToPersisted(this DomainEnums.GearLubricant? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Reverse lubricant mapping with the same two arms.
    /// </summary>
    public static Persisted.PersistedGearLubricant ToPersisted(this DomainEnums.GearLubricant source)
    {
        return source switch
        {
            DomainEnums.GearLubricant.Standard => Persisted.PersistedGearLubricant.Standard,
            DomainEnums.GearLubricant.FoodQuality => Persisted.PersistedGearLubricant.FoodQuality,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for stored mounting positions.
    /// </summary>
    public static DomainEnums.MountingPositions? ToDomain(this Persisted.PersistedMountingPositions? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Each arm matches one exact member, M1 through M6. A stored value made by combining members
    /// is not split up; it matches no arm and throws.
    /// </summary>
    public static DomainEnums.MountingPositions ToDomain(this Persisted.PersistedMountingPositions source)
    {
        return source switch
        {
            Persisted.PersistedMountingPositions.M1 => DomainEnums.MountingPositions.M1,
            Persisted.PersistedMountingPositions.M2 => DomainEnums.MountingPositions.M2,
            Persisted.PersistedMountingPositions.M3 => DomainEnums.MountingPositions.M3,
            Persisted.PersistedMountingPositions.M4 => DomainEnums.MountingPositions.M4,
            Persisted.PersistedMountingPositions.M5 => DomainEnums.MountingPositions.M5,
            Persisted.PersistedMountingPositions.M6 => DomainEnums.MountingPositions.M6,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain mounting position to persisted; null skips the switch.
    /// </summary>
    public static Persisted.PersistedMountingPositions? ToPersisted(this DomainEnums.MountingPositions? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Reverse of the M1 to M6 mapping, arm for arm, so a position read from storage and saved
    /// again is unchanged.
    /// </summary>
    public static Persisted.PersistedMountingPositions ToPersisted(this DomainEnums.MountingPositions source)
    {
        return source switch
        {
            DomainEnums.MountingPositions.M1 => Persisted.PersistedMountingPositions.M1,
            DomainEnums.MountingPositions.M2 => Persisted.PersistedMountingPositions.M2,
            DomainEnums.MountingPositions.M3 => Persisted.PersistedMountingPositions.M3,
            DomainEnums.MountingPositions.M4 => Persisted.PersistedMountingPositions.M4,
            DomainEnums.MountingPositions.M5 => Persisted.PersistedMountingPositions.M5,
            DomainEnums.MountingPositions.M6 => Persisted.PersistedMountingPositions.M6,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for stored output sides.
    /// </summary>
    public static DomainEnums.OutputSide? ToDomain(this Persisted.PersistedOutputSide? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// A maps to A and B maps to B; there is no neutral or unknown member, so anything else throws.
    /// </summary>
    public static DomainEnums.OutputSide ToDomain(this Persisted.PersistedOutputSide source)
    {
        return source switch
        {
            Persisted.PersistedOutputSide.A => DomainEnums.OutputSide.A,
            Persisted.PersistedOutputSide.B => DomainEnums.OutputSide.B,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain output side to persisted, with null passed through.
    /// </summary>
    public static Persisted.PersistedOutputSide? ToPersisted(this DomainEnums.OutputSide? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Reverse two-arm output-side mapping.
    /// </summary>
    public static Persisted.PersistedOutputSide ToPersisted(this DomainEnums.OutputSide source)
    {
        return source switch
        {
            DomainEnums.OutputSide.A => Persisted.PersistedOutputSide.A,
            DomainEnums.OutputSide.B => Persisted.PersistedOutputSide.B,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for stored gearbox rating bases.
    /// </summary>
    public static DomainEnums.GearBoxRating? ToDomain(this Persisted.PersistedGearBoxRating? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// EnduranceStrength and FatigueStrength are paired by name; no other value is accepted in this
    /// direction.
    /// </summary>
    public static DomainEnums.GearBoxRating ToDomain(this Persisted.PersistedGearBoxRating source)
    {
        return source switch
        {
            Persisted.PersistedGearBoxRating.EnduranceStrength => DomainEnums.GearBoxRating.EnduranceStrength,
            Persisted.PersistedGearBoxRating.FatigueStrength => DomainEnums.GearBoxRating.FatigueStrength,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain gearbox rating to persisted; null stays null.
    /// </summary>
    public static Persisted.PersistedGearBoxRating? ToPersisted(this DomainEnums.GearBoxRating? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Reverse gearbox-rating switch with the same two arms.
    /// </summary>
    public static Persisted.PersistedGearBoxRating ToPersisted(this DomainEnums.GearBoxRating source)
    {
        return source switch
        {
            DomainEnums.GearBoxRating.EnduranceStrength => Persisted.PersistedGearBoxRating.EnduranceStrength,
            DomainEnums.GearBoxRating.FatigueStrength => Persisted.PersistedGearBoxRating.FatigueStrength,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null-propagating conversion for stored gearbox types; non-null values go through the switch
    /// overload below.
    /// </summary>
    public static DomainEnums.GearboxType? ToDomain(this Persisted.PersistedGearboxType? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Each gearbox type has its own arm, including closely named ones such as Planetary,
    /// PrecisionPlanetary, RightAnglePlanetary and PrecisionRightAnglePlanetary. Matching is exact,
    /// so no type maps to its near neighbour. UNKNOWN is a real member and maps like the rest.
    /// </summary>
    public static DomainEnums.GearboxType ToDomain(this Persisted.PersistedGearboxType source)
    {
        return source switch
        {
            Persisted.PersistedGearboxType.UNKNOWN => DomainEnums.GearboxType.UNKNOWN,
            Persisted.PersistedGearboxType.Helical => DomainEnums.GearboxType.Helical,
            Persisted.PersistedGearboxType.ParallelShaft => DomainEnums.GearboxType.ParallelShaft,
            Persisted.PersistedGearboxType.BevelHelical => DomainEnums.GearboxType.BevelHelical,
            Persisted.PersistedGearboxType.HelicalWorm => DomainEnums.GearboxType.HelicalWorm,
            Persisted.PersistedGearboxType.CoolingTower => DomainEnums.GearboxType.CoolingTower,
            Persisted.PersistedGearboxType.ElectrifiedMonorail => DomainEnums.GearboxType.ElectrifiedMonorail,
            Persisted.PersistedGearboxType.Worm => DomainEnums.GearboxType.Worm,
            Persisted.PersistedGearboxType.Planetary => DomainEnums.GearboxType.Planetary,
            Persisted.PersistedGearboxType.PrecisionPlanetary => DomainEnums.GearboxType.PrecisionPlanetary,
            Persisted.PersistedGearboxType.RightAnglePlanetary => DomainEnums.GearboxType.RightAnglePlanetary,
            Persisted.PersistedGearboxType.PrecisionRightAnglePlanetary => DomainEnums.GearboxType.PrecisionRightAnglePlanetary,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Optional domain gearbox type to persisted; a null type is written as null, not as UNKNOWN.
    /// </summary>
    public static Persisted.PersistedGearboxType? ToPersisted(this DomainEnums.GearboxType? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    public static Persisted.PersistedGearboxType ToPersisted(this DomainEnums.GearboxType source)
    {
        return source switch
        {
            DomainEnums.GearboxType.UNKNOWN => Persisted.PersistedGearboxType.UNKNOWN,
            DomainEnums.GearboxType.Helical => Persisted.PersistedGearboxType.Helical,
            DomainEnums.GearboxType.ParallelShaft => Persisted.PersistedGearboxType.ParallelShaft,
            DomainEnums.GearboxType.BevelHelical => Persisted.PersistedGearboxType.BevelHelical,
            DomainEnums.GearboxType.HelicalWorm => Persisted.PersistedGearboxType.HelicalWorm,
            DomainEnums.GearboxType.CoolingTower => Persisted.PersistedGearboxType.CoolingTower,
            DomainEnums.GearboxType.ElectrifiedMonorail => Persisted.PersistedGearboxType.ElectrifiedMonorail,
            DomainEnums.GearboxType.Worm => Persisted.PersistedGearboxType.Worm,
            DomainEnums.GearboxType.Planetary => Persisted.PersistedGearboxType.Planetary,
            DomainEnums.GearboxType.PrecisionPlanetary => Persisted.PersistedGearboxType.PrecisionPlanetary,
            DomainEnums.GearboxType.RightAnglePlanetary => Persisted.PersistedGearboxType.RightAnglePlanetary,
            DomainEnums.GearboxType.PrecisionRightAnglePlanetary => Persisted.PersistedGearboxType.PrecisionRightAnglePlanetary,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }
}
