using System.Diagnostics;

using Shared.Common.DomainModel.Commons.Enums;

using DomainEnums = Shared.Motor.DomainModel.Enums;
using Persisted = Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;

namespace Shared.Motor.Infrastructure.Persistence;

/// <summary>
/// Each enum pair has four methods: a nullable and a plain overload in each direction. The switches
/// match members by name, so the stored and in-memory enums may number their members differently
/// without changing the result. A member added to only one side of a pair reaches the throwing arm
/// for that value instead of failing at compile time.
/// </summary>
public static class MotorEnumPersistenceMapper
{
    /// <summary>
    /// Nullable overload for reading. Every nullable overload in this class follows the same rule:
    /// null in, null out; otherwise the plain overload decides and may throw.
    /// </summary>
    public static DomainEnums.SortingCriteria? ToDomain(this Persisted.PersistedSortingCriteria? source)
    {
        // Null means the setting is missing. It stays null and is never mapped to a member such as
        // Invalid or None. Only a present value is checked, so a missing value cannot throw here.
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Converts one stored sorting criterion. All ten members map one to one, so a write followed
    /// by a read returns the same member.
    /// </summary>
    public static DomainEnums.SortingCriteria ToDomain(this Persisted.PersistedSortingCriteria source)
    {
        // Each arm pairs members by name, not by numeric value. A stored integer that names no
        // member, such as a number cast into the enum from raw data, matches no arm and throws. It
        // is never passed through unchanged.
        return source switch
        {
            Persisted.PersistedSortingCriteria.HighestSpeedForAllWindings => DomainEnums.SortingCriteria.HighestSpeedForAllWindings,
            Persisted.PersistedSortingCriteria.Power => DomainEnums.SortingCriteria.Power,
            Persisted.PersistedSortingCriteria.Torque => DomainEnums.SortingCriteria.Torque,
            Persisted.PersistedSortingCriteria.Current => DomainEnums.SortingCriteria.Current,
            Persisted.PersistedSortingCriteria.DBbLevel => DomainEnums.SortingCriteria.DBbLevel,
            Persisted.PersistedSortingCriteria.CostEfficiency => DomainEnums.SortingCriteria.CostEfficiency,
            Persisted.PersistedSortingCriteria.Weight => DomainEnums.SortingCriteria.Weight,
            Persisted.PersistedSortingCriteria.LifeTime => DomainEnums.SortingCriteria.LifeTime,
            Persisted.PersistedSortingCriteria.CostPrice => DomainEnums.SortingCriteria.CostPrice,
            Persisted.PersistedSortingCriteria.ProductionTimeIncludingLeadTimes => DomainEnums.SortingCriteria.ProductionTimeIncludingLeadTimes,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Nullable overload for writing. A null in-memory value is written as null, which the nullable
    /// read overload turns back into null.
    /// </summary>
    public static Persisted.PersistedSortingCriteria? ToPersisted(this DomainEnums.SortingCriteria? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Converts one sorting criterion for storage. This arm list must hold the same member names as
    /// the read direction. A name present in only one direction makes values that were saved fail
    /// to load, or values that were loaded fail to save.
    /// </summary>
    public static Persisted.PersistedSortingCriteria ToPersisted(this DomainEnums.SortingCriteria source)
    {
        return source switch
        {
            DomainEnums.SortingCriteria.HighestSpeedForAllWindings => Persisted.PersistedSortingCriteria.HighestSpeedForAllWindings,
            DomainEnums.SortingCriteria.Power => Persisted.PersistedSortingCriteria.Power,
            DomainEnums.SortingCriteria.Torque => Persisted.PersistedSortingCriteria.Torque,
            DomainEnums.SortingCriteria.Current => Persisted.PersistedSortingCriteria.Current,
            DomainEnums.SortingCriteria.DBbLevel => Persisted.PersistedSortingCriteria.DBbLevel,
            DomainEnums.SortingCriteria.CostEfficiency => Persisted.PersistedSortingCriteria.CostEfficiency,
            DomainEnums.SortingCriteria.Weight => Persisted.PersistedSortingCriteria.Weight,
            DomainEnums.SortingCriteria.LifeTime => Persisted.PersistedSortingCriteria.LifeTime,
            DomainEnums.SortingCriteria.CostPrice => Persisted.PersistedSortingCriteria.CostPrice,
            DomainEnums.SortingCriteria.ProductionTimeIncludingLeadTimes => Persisted.PersistedSortingCriteria.ProductionTimeIncludingLeadTimes,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.EfficiencyClass? ToDomain(this Persisted.PersistedEfficiencyClass? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Invalid is an ordinary member here. It is mapped across and stored like any other class and
    /// is not treated as missing. Only null stands for a missing value.
    /// </summary>
    public static DomainEnums.EfficiencyClass ToDomain(this Persisted.PersistedEfficiencyClass source)
    {
        return source switch
        {
            Persisted.PersistedEfficiencyClass.Invalid => DomainEnums.EfficiencyClass.Invalid,
            Persisted.PersistedEfficiencyClass.StandardEfficiency => DomainEnums.EfficiencyClass.StandardEfficiency,
            Persisted.PersistedEfficiencyClass.ImprovedEfficiency => DomainEnums.EfficiencyClass.ImprovedEfficiency,
            Persisted.PersistedEfficiencyClass.HighEfficiency => DomainEnums.EfficiencyClass.HighEfficiency,
            Persisted.PersistedEfficiencyClass.GroupedEfficiency => DomainEnums.EfficiencyClass.GroupedEfficiency,
            Persisted.PersistedEfficiencyClass.IE0 => DomainEnums.EfficiencyClass.IE0,
            Persisted.PersistedEfficiencyClass.IE1 => DomainEnums.EfficiencyClass.IE1,
            Persisted.PersistedEfficiencyClass.IE2 => DomainEnums.EfficiencyClass.IE2,
            Persisted.PersistedEfficiencyClass.IE3 => DomainEnums.EfficiencyClass.IE3,
            Persisted.PersistedEfficiencyClass.SE => DomainEnums.EfficiencyClass.SE,
            Persisted.PersistedEfficiencyClass.IES => DomainEnums.EfficiencyClass.IES,
            Persisted.PersistedEfficiencyClass.IES1 => DomainEnums.EfficiencyClass.IES1,
            Persisted.PersistedEfficiencyClass.IES2 => DomainEnums.EfficiencyClass.IES2,
            Persisted.PersistedEfficiencyClass.IES3 => DomainEnums.EfficiencyClass.IES3,
            Persisted.PersistedEfficiencyClass.IES4 => DomainEnums.EfficiencyClass.IES4,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedEfficiencyClass? ToPersisted(this DomainEnums.EfficiencyClass? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writing mirrors the read switch member for member. Both directions must be kept in step with
    /// both enum definitions.
    /// </summary>
    public static Persisted.PersistedEfficiencyClass ToPersisted(this DomainEnums.EfficiencyClass source)
    {
        return source switch
        {
            DomainEnums.EfficiencyClass.Invalid => Persisted.PersistedEfficiencyClass.Invalid,
            DomainEnums.EfficiencyClass.StandardEfficiency => Persisted.PersistedEfficiencyClass.StandardEfficiency,
            DomainEnums.EfficiencyClass.ImprovedEfficiency => Persisted.PersistedEfficiencyClass.ImprovedEfficiency,
            DomainEnums.EfficiencyClass.HighEfficiency => Persisted.PersistedEfficiencyClass.HighEfficiency,
            DomainEnums.EfficiencyClass.GroupedEfficiency => Persisted.PersistedEfficiencyClass.GroupedEfficiency,
            DomainEnums.EfficiencyClass.IE0 => Persisted.PersistedEfficiencyClass.IE0,
            DomainEnums.EfficiencyClass.IE1 => Persisted.PersistedEfficiencyClass.IE1,
            DomainEnums.EfficiencyClass.IE2 => Persisted.PersistedEfficiencyClass.IE2,
            DomainEnums.EfficiencyClass.IE3 => Persisted.PersistedEfficiencyClass.IE3,
            DomainEnums.EfficiencyClass.SE => Persisted.PersistedEfficiencyClass.SE,
            DomainEnums.EfficiencyClass.IES => Persisted.PersistedEfficiencyClass.IES,
            DomainEnums.EfficiencyClass.IES1 => Persisted.PersistedEfficiencyClass.IES1,
            DomainEnums.EfficiencyClass.IES2 => Persisted.PersistedEfficiencyClass.IES2,
            DomainEnums.EfficiencyClass.IES3 => Persisted.PersistedEfficiencyClass.IES3,
            DomainEnums.EfficiencyClass.IES4 => Persisted.PersistedEfficiencyClass.IES4,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.PoleSpeedFrequencySelection? ToDomain(this Persisted.PersistedPoleSpeedFrequencySelection? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Pole speed and frequency selections are matched only by their full member names. Any number
    /// in a name is part of the identifier and is never parsed or compared here.
    /// </summary>
    public static DomainEnums.PoleSpeedFrequencySelection ToDomain(this Persisted.PersistedPoleSpeedFrequencySelection source)
    {
        // The arms follow the declared members in name order rather than by the numbers in the
        // names. Their order has no effect, because each arm matches exactly one member.
        return source switch
        {
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_150Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_150Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_200Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_200Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_210Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_210Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_300Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_300Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_60Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_60Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_73_8Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_73_8Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_87Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_87Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_97Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_97Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_99Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_99Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_150Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_150Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_179Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_179Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_200Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_200Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_210Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_210Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_47Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_47Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_60Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_60Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_87Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_87Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_100Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_100Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_35_7Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_35_7Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_46Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_46Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_50_1Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_50_1Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_50Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_50Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_70Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_70Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_86_7Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_86_7Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_87Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_87Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_90Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_90Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_92_1Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_92_1Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_97Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_97Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_5_100Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_5_100Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_5_500Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_5_500Hz,
            Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_5_580Hz => DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_5_580Hz,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedPoleSpeedFrequencySelection? ToPersisted(this DomainEnums.PoleSpeedFrequencySelection? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes a pole speed and frequency selection. The arm list must hold the same thirty names as
    /// the read direction.
    /// </summary>
    public static Persisted.PersistedPoleSpeedFrequencySelection ToPersisted(this DomainEnums.PoleSpeedFrequencySelection source)
    {
        return source switch
        {
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_150Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_150Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_200Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_200Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_210Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_210Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_300Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_300Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_60Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_60Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_73_8Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_73_8Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_87Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_87Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_97Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_97Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_2_99Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_2_99Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_150Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_150Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_179Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_179Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_200Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_200Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_210Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_210Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_47Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_47Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_60Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_60Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_3_87Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_3_87Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_100Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_100Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_35_7Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_35_7Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_46Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_46Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_50_1Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_50_1Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_50Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_50Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_70Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_70Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_86_7Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_86_7Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_87Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_87Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_90Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_90Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_92_1Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_92_1Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_4_97Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_4_97Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_5_100Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_5_100Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_5_500Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_5_500Hz,
            DomainEnums.PoleSpeedFrequencySelection.PoleSpeedFrequency_5_580Hz => Persisted.PersistedPoleSpeedFrequencySelection.PoleSpeedFrequency_5_580Hz,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.WindingsSelection? ToDomain(this Persisted.PersistedWindingsSelection? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Windings selections have their own pair of enums, separate from the pole speed and frequency
    /// pair above. The two are converted independently, even where their member names look alike.
    /// </summary>
    public static DomainEnums.WindingsSelection ToDomain(this Persisted.PersistedWindingsSelection source)
    {
        // Members are matched by name. The lowercase suffix in these names is part of the
        // identifier and must match exactly on both sides.
        return source switch
        {
            Persisted.PersistedWindingsSelection.Winding2_150hz => DomainEnums.WindingsSelection.Winding2_150hz,
            Persisted.PersistedWindingsSelection.Winding2_200hz => DomainEnums.WindingsSelection.Winding2_200hz,
            Persisted.PersistedWindingsSelection.Winding2_210hz => DomainEnums.WindingsSelection.Winding2_210hz,
            Persisted.PersistedWindingsSelection.Winding2_300hz => DomainEnums.WindingsSelection.Winding2_300hz,
            Persisted.PersistedWindingsSelection.Winding2_60hz => DomainEnums.WindingsSelection.Winding2_60hz,
            Persisted.PersistedWindingsSelection.Winding2_73_8hz => DomainEnums.WindingsSelection.Winding2_73_8hz,
            Persisted.PersistedWindingsSelection.Winding2_87hz => DomainEnums.WindingsSelection.Winding2_87hz,
            Persisted.PersistedWindingsSelection.Winding2_97hz => DomainEnums.WindingsSelection.Winding2_97hz,
            Persisted.PersistedWindingsSelection.Winding2_99hz => DomainEnums.WindingsSelection.Winding2_99hz,
            Persisted.PersistedWindingsSelection.Winding3_150hz => DomainEnums.WindingsSelection.Winding3_150hz,
            Persisted.PersistedWindingsSelection.Winding3_179hz => DomainEnums.WindingsSelection.Winding3_179hz,
            Persisted.PersistedWindingsSelection.Winding3_200hz => DomainEnums.WindingsSelection.Winding3_200hz,
            Persisted.PersistedWindingsSelection.Winding3_210hz => DomainEnums.WindingsSelection.Winding3_210hz,
            Persisted.PersistedWindingsSelection.Winding3_47hz => DomainEnums.WindingsSelection.Winding3_47hz,
            Persisted.PersistedWindingsSelection.Winding3_60hz => DomainEnums.WindingsSelection.Winding3_60hz,
            Persisted.PersistedWindingsSelection.Winding3_87hz => DomainEnums.WindingsSelection.Winding3_87hz,
            Persisted.PersistedWindingsSelection.Winding4_100hz => DomainEnums.WindingsSelection.Winding4_100hz,
            Persisted.PersistedWindingsSelection.Winding4_35_7hz => DomainEnums.WindingsSelection.Winding4_35_7hz,
            Persisted.PersistedWindingsSelection.Winding4_46hz => DomainEnums.WindingsSelection.Winding4_46hz,
            Persisted.PersistedWindingsSelection.Winding4_50_1hz => DomainEnums.WindingsSelection.Winding4_50_1hz,
            Persisted.PersistedWindingsSelection.Winding4_50hz => DomainEnums.WindingsSelection.Winding4_50hz,
            Persisted.PersistedWindingsSelection.Winding4_70hz => DomainEnums.WindingsSelection.Winding4_70hz,
            Persisted.PersistedWindingsSelection.Winding4_86_7hz => DomainEnums.WindingsSelection.Winding4_86_7hz,
            Persisted.PersistedWindingsSelection.Winding4_87hz => DomainEnums.WindingsSelection.Winding4_87hz,
            Persisted.PersistedWindingsSelection.Winding4_90hz => DomainEnums.WindingsSelection.Winding4_90hz,
            Persisted.PersistedWindingsSelection.Winding4_92_1hz => DomainEnums.WindingsSelection.Winding4_92_1hz,
            Persisted.PersistedWindingsSelection.Winding4_97hz => DomainEnums.WindingsSelection.Winding4_97hz,
            Persisted.PersistedWindingsSelection.Winding5_100hz => DomainEnums.WindingsSelection.Winding5_100hz,
            Persisted.PersistedWindingsSelection.Winding5_500hz => DomainEnums.WindingsSelection.Winding5_500hz,
            Persisted.PersistedWindingsSelection.Winding5_580hz => DomainEnums.WindingsSelection.Winding5_580hz,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedWindingsSelection? ToPersisted(this DomainEnums.WindingsSelection? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes a windings selection. The arm list mirrors the read switch name for name.
    /// </summary>
    public static Persisted.PersistedWindingsSelection ToPersisted(this DomainEnums.WindingsSelection source)
    {
        return source switch
        {
            DomainEnums.WindingsSelection.Winding2_150hz => Persisted.PersistedWindingsSelection.Winding2_150hz,
            DomainEnums.WindingsSelection.Winding2_200hz => Persisted.PersistedWindingsSelection.Winding2_200hz,
            DomainEnums.WindingsSelection.Winding2_210hz => Persisted.PersistedWindingsSelection.Winding2_210hz,
            DomainEnums.WindingsSelection.Winding2_300hz => Persisted.PersistedWindingsSelection.Winding2_300hz,
            DomainEnums.WindingsSelection.Winding2_60hz => Persisted.PersistedWindingsSelection.Winding2_60hz,
            DomainEnums.WindingsSelection.Winding2_73_8hz => Persisted.PersistedWindingsSelection.Winding2_73_8hz,
            DomainEnums.WindingsSelection.Winding2_87hz => Persisted.PersistedWindingsSelection.Winding2_87hz,
            DomainEnums.WindingsSelection.Winding2_97hz => Persisted.PersistedWindingsSelection.Winding2_97hz,
            DomainEnums.WindingsSelection.Winding2_99hz => Persisted.PersistedWindingsSelection.Winding2_99hz,
            DomainEnums.WindingsSelection.Winding3_150hz => Persisted.PersistedWindingsSelection.Winding3_150hz,
            DomainEnums.WindingsSelection.Winding3_179hz => Persisted.PersistedWindingsSelection.Winding3_179hz,
            DomainEnums.WindingsSelection.Winding3_200hz => Persisted.PersistedWindingsSelection.Winding3_200hz,
            DomainEnums.WindingsSelection.Winding3_210hz => Persisted.PersistedWindingsSelection.Winding3_210hz,
            DomainEnums.WindingsSelection.Winding3_47hz => Persisted.PersistedWindingsSelection.Winding3_47hz,
            DomainEnums.WindingsSelection.Winding3_60hz => Persisted.PersistedWindingsSelection.Winding3_60hz,
            DomainEnums.WindingsSelection.Winding3_87hz => Persisted.PersistedWindingsSelection.Winding3_87hz,
            DomainEnums.WindingsSelection.Winding4_100hz => Persisted.PersistedWindingsSelection.Winding4_100hz,
            DomainEnums.WindingsSelection.Winding4_35_7hz => Persisted.PersistedWindingsSelection.Winding4_35_7hz,
            DomainEnums.WindingsSelection.Winding4_46hz => Persisted.PersistedWindingsSelection.Winding4_46hz,
            DomainEnums.WindingsSelection.Winding4_50_1hz => Persisted.PersistedWindingsSelection.Winding4_50_1hz,
            DomainEnums.WindingsSelection.Winding4_50hz => Persisted.PersistedWindingsSelection.Winding4_50hz,
            DomainEnums.WindingsSelection.Winding4_70hz => Persisted.PersistedWindingsSelection.Winding4_70hz,
            DomainEnums.WindingsSelection.Winding4_86_7hz => Persisted.PersistedWindingsSelection.Winding4_86_7hz,
            DomainEnums.WindingsSelection.Winding4_87hz => Persisted.PersistedWindingsSelection.Winding4_87hz,
            DomainEnums.WindingsSelection.Winding4_90hz => Persisted.PersistedWindingsSelection.Winding4_90hz,
            DomainEnums.WindingsSelection.Winding4_92_1hz => Persisted.PersistedWindingsSelection.Winding4_92_1hz,
            DomainEnums.WindingsSelection.Winding4_97hz => Persisted.PersistedWindingsSelection.Winding4_97hz,
            DomainEnums.WindingsSelection.Winding5_100hz => Persisted.PersistedWindingsSelection.Winding5_100hz,
            DomainEnums.WindingsSelection.Winding5_500hz => Persisted.PersistedWindingsSelection.Winding5_500hz,
            DomainEnums.WindingsSelection.Winding5_580hz => Persisted.PersistedWindingsSelection.Winding5_580hz,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// TemperatureClass is the shared common enum, not the motor-specific one. The in-memory side
    /// of this pair is therefore used outside motor settings as well.
    /// </summary>
    public static TemperatureClass? ToDomain(this Persisted.PersistedTemperatureClass? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Four temperature classes map one to one. Celsius_0 is an ordinary member and is stored as
    /// itself, not treated as missing.
    /// </summary>
    public static TemperatureClass ToDomain(this Persisted.PersistedTemperatureClass source)
    {
        return source switch
        {
            Persisted.PersistedTemperatureClass.Celsius_0 => TemperatureClass.Celsius_0,
            Persisted.PersistedTemperatureClass.Celsius_130 => TemperatureClass.Celsius_130,
            Persisted.PersistedTemperatureClass.Celsius_155 => TemperatureClass.Celsius_155,
            Persisted.PersistedTemperatureClass.Celsius_180 => TemperatureClass.Celsius_180,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedTemperatureClass? ToPersisted(this TemperatureClass? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes a shared temperature class. A change to the shared enum affects this switch too.
    /// </summary>
    public static Persisted.PersistedTemperatureClass ToPersisted(this TemperatureClass source)
    {
        return source switch
        {
            TemperatureClass.Celsius_0 => Persisted.PersistedTemperatureClass.Celsius_0,
            TemperatureClass.Celsius_130 => Persisted.PersistedTemperatureClass.Celsius_130,
            TemperatureClass.Celsius_155 => Persisted.PersistedTemperatureClass.Celsius_155,
            TemperatureClass.Celsius_180 => Persisted.PersistedTemperatureClass.Celsius_180,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.InertiaClass? ToDomain(this Persisted.PersistedInertiaClass? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Five inertia classes map by name. NoBrakeMotor is a normal member and is kept distinct from
    /// a null, missing value.
    /// </summary>
    public static DomainEnums.InertiaClass ToDomain(this Persisted.PersistedInertiaClass source)
    {
        return source switch
        {
            Persisted.PersistedInertiaClass.StandardInertia => DomainEnums.InertiaClass.StandardInertia,
            Persisted.PersistedInertiaClass.HighInertia => DomainEnums.InertiaClass.HighInertia,
            Persisted.PersistedInertiaClass.WMotors => DomainEnums.InertiaClass.WMotors,
            Persisted.PersistedInertiaClass.Planar => DomainEnums.InertiaClass.Planar,
            Persisted.PersistedInertiaClass.NoBrakeMotor => DomainEnums.InertiaClass.NoBrakeMotor,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedInertiaClass? ToPersisted(this DomainEnums.InertiaClass? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes an inertia class. The arm list mirrors the read switch.
    /// </summary>
    public static Persisted.PersistedInertiaClass ToPersisted(this DomainEnums.InertiaClass source)
    {
        return source switch
        {
            DomainEnums.InertiaClass.StandardInertia => Persisted.PersistedInertiaClass.StandardInertia,
            DomainEnums.InertiaClass.HighInertia => Persisted.PersistedInertiaClass.HighInertia,
            DomainEnums.InertiaClass.WMotors => Persisted.PersistedInertiaClass.WMotors,
            DomainEnums.InertiaClass.Planar => Persisted.PersistedInertiaClass.Planar,
            DomainEnums.InertiaClass.NoBrakeMotor => Persisted.PersistedInertiaClass.NoBrakeMotor,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.RatedSpeed? ToDomain(this Persisted.PersistedRatedSpeed? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Rated speed members whose names contain "Or" are single members that map to single members.
    /// Nothing is split or combined by the parts of the name.
    /// </summary>
    public static DomainEnums.RatedSpeed ToDomain(this Persisted.PersistedRatedSpeed source)
    {
        // The arms are not in any numeric order. Their order does not matter, because each matches
        // exactly one member.
        return source switch
        {
            Persisted.PersistedRatedSpeed.RatedSpeed_150HzOr460Hz => DomainEnums.RatedSpeed.RatedSpeed_150HzOr460Hz,
            Persisted.PersistedRatedSpeed.RatedSpeed_120HzOr3_000Hz => DomainEnums.RatedSpeed.RatedSpeed_120HzOr3_000Hz,
            Persisted.PersistedRatedSpeed.RatedSpeed_230Hz => DomainEnums.RatedSpeed.RatedSpeed_230Hz,
            Persisted.PersistedRatedSpeed.RatedSpeed_300Hz => DomainEnums.RatedSpeed.RatedSpeed_300Hz,
            Persisted.PersistedRatedSpeed.RatedSpeed_400Hz => DomainEnums.RatedSpeed.RatedSpeed_400Hz,
            Persisted.PersistedRatedSpeed.RatedSpeed_72_9HzOr9_000Hz => DomainEnums.RatedSpeed.RatedSpeed_72_9HzOr9_000Hz,
            Persisted.PersistedRatedSpeed.RatedSpeed_72HzOr200Hz => DomainEnums.RatedSpeed.RatedSpeed_72HzOr200Hz,
            Persisted.PersistedRatedSpeed.RatedSpeed_120Hz => DomainEnums.RatedSpeed.RatedSpeed_120Hz,
            Persisted.PersistedRatedSpeed.RatedSpeed_100HzOr800Hz => DomainEnums.RatedSpeed.RatedSpeed_100HzOr800Hz,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedRatedSpeed? ToPersisted(this DomainEnums.RatedSpeed? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes a rated speed. The nine arms must match the read direction.
    /// </summary>
    public static Persisted.PersistedRatedSpeed ToPersisted(this DomainEnums.RatedSpeed source)
    {
        return source switch
        {
            DomainEnums.RatedSpeed.RatedSpeed_150HzOr460Hz => Persisted.PersistedRatedSpeed.RatedSpeed_150HzOr460Hz,
            DomainEnums.RatedSpeed.RatedSpeed_120HzOr3_000Hz => Persisted.PersistedRatedSpeed.RatedSpeed_120HzOr3_000Hz,
            DomainEnums.RatedSpeed.RatedSpeed_230Hz => Persisted.PersistedRatedSpeed.RatedSpeed_230Hz,
            DomainEnums.RatedSpeed.RatedSpeed_300Hz => Persisted.PersistedRatedSpeed.RatedSpeed_300Hz,
            DomainEnums.RatedSpeed.RatedSpeed_400Hz => Persisted.PersistedRatedSpeed.RatedSpeed_400Hz,
            DomainEnums.RatedSpeed.RatedSpeed_72_9HzOr9_000Hz => Persisted.PersistedRatedSpeed.RatedSpeed_72_9HzOr9_000Hz,
            DomainEnums.RatedSpeed.RatedSpeed_72HzOr200Hz => Persisted.PersistedRatedSpeed.RatedSpeed_72HzOr200Hz,
            DomainEnums.RatedSpeed.RatedSpeed_120Hz => Persisted.PersistedRatedSpeed.RatedSpeed_120Hz,
            DomainEnums.RatedSpeed.RatedSpeed_100HzOr800Hz => Persisted.PersistedRatedSpeed.RatedSpeed_100HzOr800Hz,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.CoolingMethod? ToDomain(this Persisted.PersistedCoolingMethod? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Invalid is mapped like every other cooling method and survives the round trip. Only null is
    /// kept as missing.
    /// </summary>
    public static DomainEnums.CoolingMethod ToDomain(this Persisted.PersistedCoolingMethod source)
    {
        return source switch
        {
            Persisted.PersistedCoolingMethod.Invalid => DomainEnums.CoolingMethod.Invalid,
            Persisted.PersistedCoolingMethod.IC410_natural_cooling => DomainEnums.CoolingMethod.IC410_natural_cooling,
            Persisted.PersistedCoolingMethod.IC416_natural_cooling => DomainEnums.CoolingMethod.IC416_natural_cooling,
            Persisted.PersistedCoolingMethod.IC411_self_ventilation => DomainEnums.CoolingMethod.IC411_self_ventilation,
            Persisted.PersistedCoolingMethod.IC416_self_ventilation => DomainEnums.CoolingMethod.IC416_self_ventilation,
            Persisted.PersistedCoolingMethod.IC416_auxiliary_ventilation_AC => DomainEnums.CoolingMethod.IC416_auxiliary_ventilation_AC,
            Persisted.PersistedCoolingMethod.IC411_jacket_cooling => DomainEnums.CoolingMethod.IC411_jacket_cooling,
            Persisted.PersistedCoolingMethod.IC416_jacket_cooling => DomainEnums.CoolingMethod.IC416_jacket_cooling,
            Persisted.PersistedCoolingMethod.IC416_auxiliary_ventilation_DC => DomainEnums.CoolingMethod.IC416_auxiliary_ventilation_DC,
            Persisted.PersistedCoolingMethod.IC417_hollow_shaft_cooling => DomainEnums.CoolingMethod.IC417_hollow_shaft_cooling,
            Persisted.PersistedCoolingMethod.IC71W_water_cooling => DomainEnums.CoolingMethod.IC71W_water_cooling,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedCoolingMethod? ToPersisted(this DomainEnums.CoolingMethod? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes a cooling method. The arm list mirrors the read switch, including Invalid.
    /// </summary>
    public static Persisted.PersistedCoolingMethod ToPersisted(this DomainEnums.CoolingMethod source)
    {
        return source switch
        {
            DomainEnums.CoolingMethod.Invalid => Persisted.PersistedCoolingMethod.Invalid,
            DomainEnums.CoolingMethod.IC410_natural_cooling => Persisted.PersistedCoolingMethod.IC410_natural_cooling,
            DomainEnums.CoolingMethod.IC416_natural_cooling => Persisted.PersistedCoolingMethod.IC416_natural_cooling,
            DomainEnums.CoolingMethod.IC411_self_ventilation => Persisted.PersistedCoolingMethod.IC411_self_ventilation,
            DomainEnums.CoolingMethod.IC416_self_ventilation => Persisted.PersistedCoolingMethod.IC416_self_ventilation,
            DomainEnums.CoolingMethod.IC416_auxiliary_ventilation_AC => Persisted.PersistedCoolingMethod.IC416_auxiliary_ventilation_AC,
            DomainEnums.CoolingMethod.IC411_jacket_cooling => Persisted.PersistedCoolingMethod.IC411_jacket_cooling,
            DomainEnums.CoolingMethod.IC416_jacket_cooling => Persisted.PersistedCoolingMethod.IC416_jacket_cooling,
            DomainEnums.CoolingMethod.IC416_auxiliary_ventilation_DC => Persisted.PersistedCoolingMethod.IC416_auxiliary_ventilation_DC,
            DomainEnums.CoolingMethod.IC417_hollow_shaft_cooling => Persisted.PersistedCoolingMethod.IC417_hollow_shaft_cooling,
            DomainEnums.CoolingMethod.IC71W_water_cooling => Persisted.PersistedCoolingMethod.IC71W_water_cooling,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.Connection? ToDomain(this Persisted.PersistedConnection? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// The connection has exactly two members. Any other value, including a stored zero if zero is
    /// not one of them, throws instead of defaulting.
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

    public static Persisted.PersistedConnection? ToPersisted(this DomainEnums.Connection? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes the connection with the same two arms.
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

    public static DomainEnums.OptimizedFor? ToDomain(this Persisted.PersistedOptimizedFor? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Two optimization targets map by name. Anything else throws.
    /// </summary>
    public static DomainEnums.OptimizedFor ToDomain(this Persisted.PersistedOptimizedFor source)
    {
        return source switch
        {
            Persisted.PersistedOptimizedFor.Infeed => DomainEnums.OptimizedFor.Infeed,
            Persisted.PersistedOptimizedFor.InfeedHarmonicFilter => DomainEnums.OptimizedFor.InfeedHarmonicFilter,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedOptimizedFor? ToPersisted(this DomainEnums.OptimizedFor? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes the optimization target with the same two arms.
    /// </summary>
    public static Persisted.PersistedOptimizedFor ToPersisted(this DomainEnums.OptimizedFor source)
    {
        return source switch
        {
            DomainEnums.OptimizedFor.Infeed => Persisted.PersistedOptimizedFor.Infeed,
            DomainEnums.OptimizedFor.InfeedHarmonicFilter => Persisted.PersistedOptimizedFor.InfeedHarmonicFilter,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.SpeedRange? ToDomain(this Persisted.PersistedSpeedRange? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Four speed ranges map one to one by name.
    /// </summary>
    public static DomainEnums.SpeedRange ToDomain(this Persisted.PersistedSpeedRange source)
    {
        return source switch
        {
            Persisted.PersistedSpeedRange.SpeedRangeA => DomainEnums.SpeedRange.SpeedRangeA,
            Persisted.PersistedSpeedRange.SpeedRangeB => DomainEnums.SpeedRange.SpeedRangeB,
            Persisted.PersistedSpeedRange.SpeedRangeC => DomainEnums.SpeedRange.SpeedRangeC,
            Persisted.PersistedSpeedRange.SpeedRangeD => DomainEnums.SpeedRange.SpeedRangeD,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedSpeedRange? ToPersisted(this DomainEnums.SpeedRange? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes a speed range. The arm list mirrors the read switch.
    /// </summary>
    public static Persisted.PersistedSpeedRange ToPersisted(this DomainEnums.SpeedRange source)
    {
        return source switch
        {
            DomainEnums.SpeedRange.SpeedRangeA => Persisted.PersistedSpeedRange.SpeedRangeA,
            DomainEnums.SpeedRange.SpeedRangeB => Persisted.PersistedSpeedRange.SpeedRangeB,
            DomainEnums.SpeedRange.SpeedRangeC => Persisted.PersistedSpeedRange.SpeedRangeC,
            DomainEnums.SpeedRange.SpeedRangeD => Persisted.PersistedSpeedRange.SpeedRangeD,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.InverterMounting? ToDomain(this Persisted.PersistedInverterMounting? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Three inverter mounting options map by name. Wall, cabinet and control cabinet mounting
    /// remain three separate members.
    /// </summary>
    public static DomainEnums.InverterMounting ToDomain(this Persisted.PersistedInverterMounting source)
    {
        return source switch
        {
            Persisted.PersistedInverterMounting.InverterMounting_WallMounting => DomainEnums.InverterMounting.InverterMounting_WallMounting,
            Persisted.PersistedInverterMounting.InverterMounting_CabinetMounting => DomainEnums.InverterMounting.InverterMounting_CabinetMounting,
            Persisted.PersistedInverterMounting.InverterMounting_ControlCabinetInstallation => DomainEnums.InverterMounting.InverterMounting_ControlCabinetInstallation,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    /// <summary>
    /// Null mounting stays null. It is not stored as any default mounting option.
    /// </summary>
    public static Persisted.PersistedInverterMounting? ToPersisted(this DomainEnums.InverterMounting? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes an inverter mounting with the same three arms.
    /// </summary>
    public static Persisted.PersistedInverterMounting ToPersisted(this DomainEnums.InverterMounting source)
    {
        return source switch
        {
            DomainEnums.InverterMounting.InverterMounting_WallMounting => Persisted.PersistedInverterMounting.InverterMounting_WallMounting,
            DomainEnums.InverterMounting.InverterMounting_CabinetMounting => Persisted.PersistedInverterMounting.InverterMounting_CabinetMounting,
            DomainEnums.InverterMounting.InverterMounting_ControlCabinetInstallation => Persisted.PersistedInverterMounting.InverterMounting_ControlCabinetInstallation,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.PulseFrequency? ToDomain(this Persisted.PersistedPulseFrequency? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// PulseFrequency_Default is an explicit member and round-trips as itself. It is not the same
    /// as a null, missing pulse frequency.
    /// </summary>
    public static DomainEnums.PulseFrequency ToDomain(this Persisted.PersistedPulseFrequency source)
    {
        return source switch
        {
            Persisted.PersistedPulseFrequency.PulseFrequency_Default => DomainEnums.PulseFrequency.PulseFrequency_Default,
            Persisted.PersistedPulseFrequency.PulseFrequency_1_25kHz => DomainEnums.PulseFrequency.PulseFrequency_1_25kHz,
            Persisted.PersistedPulseFrequency.PulseFrequency_2_5kHz => DomainEnums.PulseFrequency.PulseFrequency_2_5kHz,
            Persisted.PersistedPulseFrequency.PulseFrequency_3_75kHz => DomainEnums.PulseFrequency.PulseFrequency_3_75kHz,
            Persisted.PersistedPulseFrequency.PulseFrequency_4_75kHz => DomainEnums.PulseFrequency.PulseFrequency_4_75kHz,
            Persisted.PersistedPulseFrequency.PulseFrequency_5_0kHz => DomainEnums.PulseFrequency.PulseFrequency_5_0kHz,
            Persisted.PersistedPulseFrequency.PulseFrequency_9_0kHz => DomainEnums.PulseFrequency.PulseFrequency_9_0kHz,
            Persisted.PersistedPulseFrequency.PulseFrequency_10_0kHz => DomainEnums.PulseFrequency.PulseFrequency_10_0kHz,
            Persisted.PersistedPulseFrequency.PulseFrequency_15_0kHz => DomainEnums.PulseFrequency.PulseFrequency_15_0kHz,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedPulseFrequency? ToPersisted(this DomainEnums.PulseFrequency? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes a pulse frequency. The arm list mirrors the read switch, including the default
    /// member.
    /// </summary>
    public static Persisted.PersistedPulseFrequency ToPersisted(this DomainEnums.PulseFrequency source)
    {
        return source switch
        {
            DomainEnums.PulseFrequency.PulseFrequency_Default => Persisted.PersistedPulseFrequency.PulseFrequency_Default,
            DomainEnums.PulseFrequency.PulseFrequency_1_25kHz => Persisted.PersistedPulseFrequency.PulseFrequency_1_25kHz,
            DomainEnums.PulseFrequency.PulseFrequency_2_5kHz => Persisted.PersistedPulseFrequency.PulseFrequency_2_5kHz,
            DomainEnums.PulseFrequency.PulseFrequency_3_75kHz => Persisted.PersistedPulseFrequency.PulseFrequency_3_75kHz,
            DomainEnums.PulseFrequency.PulseFrequency_4_75kHz => Persisted.PersistedPulseFrequency.PulseFrequency_4_75kHz,
            DomainEnums.PulseFrequency.PulseFrequency_5_0kHz => Persisted.PersistedPulseFrequency.PulseFrequency_5_0kHz,
            DomainEnums.PulseFrequency.PulseFrequency_9_0kHz => Persisted.PersistedPulseFrequency.PulseFrequency_9_0kHz,
            DomainEnums.PulseFrequency.PulseFrequency_10_0kHz => Persisted.PersistedPulseFrequency.PulseFrequency_10_0kHz,
            DomainEnums.PulseFrequency.PulseFrequency_15_0kHz => Persisted.PersistedPulseFrequency.PulseFrequency_15_0kHz,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.DaisyChain? ToDomain(this Persisted.PersistedDaisyChain? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// NotAssigned is a real member and is kept distinct from null. A stored NotAssigned reads back
    /// as NotAssigned, while a missing value reads back as null.
    /// </summary>
    public static DomainEnums.DaisyChain ToDomain(this Persisted.PersistedDaisyChain source)
    {
        return source switch
        {
            Persisted.PersistedDaisyChain.DaisyChain_NotCompatible => DomainEnums.DaisyChain.DaisyChain_NotCompatible,
            Persisted.PersistedDaisyChain.DaisyChain_Supplied => DomainEnums.DaisyChain.DaisyChain_Supplied,
            Persisted.PersistedDaisyChain.DaisyChain_NotAssigned => DomainEnums.DaisyChain.DaisyChain_NotAssigned,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedDaisyChain? ToPersisted(this DomainEnums.DaisyChain? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes the daisy chain state with the same three arms.
    /// </summary>
    public static Persisted.PersistedDaisyChain ToPersisted(this DomainEnums.DaisyChain source)
    {
        return source switch
        {
            DomainEnums.DaisyChain.DaisyChain_NotCompatible => Persisted.PersistedDaisyChain.DaisyChain_NotCompatible,
            DomainEnums.DaisyChain.DaisyChain_Supplied => Persisted.PersistedDaisyChain.DaisyChain_Supplied,
            DomainEnums.DaisyChain.DaisyChain_NotAssigned => Persisted.PersistedDaisyChain.DaisyChain_NotAssigned,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.GearLubricant? ToDomain(this Persisted.PersistedGearLubricant? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// The lubricant has two members. Any other value throws.
    /// </summary>
    public static DomainEnums.GearLubricant ToDomain(this Persisted.PersistedGearLubricant source)
    {
        return source switch
        {
            Persisted.PersistedGearLubricant.Grease => DomainEnums.GearLubricant.Grease,
            Persisted.PersistedGearLubricant.Oil => DomainEnums.GearLubricant.Oil,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedGearLubricant? ToPersisted(this DomainEnums.GearLubricant? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes the lubricant with the same two arms.
    /// </summary>
    public static Persisted.PersistedGearLubricant ToPersisted(this DomainEnums.GearLubricant source)
    {
        return source switch
        {
            DomainEnums.GearLubricant.Grease => Persisted.PersistedGearLubricant.Grease,
            DomainEnums.GearLubricant.Oil => Persisted.PersistedGearLubricant.Oil,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.MountingPositions? ToDomain(this Persisted.PersistedMountingPositions? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Six mounting positions map by full member name. The numbers and directions in the names are
    /// not interpreted here.
    /// </summary>
    public static DomainEnums.MountingPositions ToDomain(this Persisted.PersistedMountingPositions source)
    {
        return source switch
        {
            Persisted.PersistedMountingPositions.MountingPosition_I_40UpInclined20 => DomainEnums.MountingPositions.MountingPosition_I_40UpInclined20,
            Persisted.PersistedMountingPositions.MountingPosition_II_0 => DomainEnums.MountingPositions.MountingPosition_II_0,
            Persisted.PersistedMountingPositions.MountingPosition_III_90UpInclined20 => DomainEnums.MountingPositions.MountingPosition_III_90UpInclined20,
            Persisted.PersistedMountingPositions.MountingPosition_IV_90Down => DomainEnums.MountingPositions.MountingPosition_IV_90Down,
            Persisted.PersistedMountingPositions.MountingPosition_V_180UpSideDown => DomainEnums.MountingPositions.MountingPosition_V_180UpSideDown,
            Persisted.PersistedMountingPositions.MountingPosition_VI_40DownInclined20 => DomainEnums.MountingPositions.MountingPosition_VI_40DownInclined20,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedMountingPositions? ToPersisted(this DomainEnums.MountingPositions? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes a mounting position. The arm list mirrors the read switch.
    /// </summary>
    public static Persisted.PersistedMountingPositions ToPersisted(this DomainEnums.MountingPositions source)
    {
        return source switch
        {
            DomainEnums.MountingPositions.MountingPosition_I_40UpInclined20 => Persisted.PersistedMountingPositions.MountingPosition_I_40UpInclined20,
            DomainEnums.MountingPositions.MountingPosition_II_0 => Persisted.PersistedMountingPositions.MountingPosition_II_0,
            DomainEnums.MountingPositions.MountingPosition_III_90UpInclined20 => Persisted.PersistedMountingPositions.MountingPosition_III_90UpInclined20,
            DomainEnums.MountingPositions.MountingPosition_IV_90Down => Persisted.PersistedMountingPositions.MountingPosition_IV_90Down,
            DomainEnums.MountingPositions.MountingPosition_V_180UpSideDown => Persisted.PersistedMountingPositions.MountingPosition_V_180UpSideDown,
            DomainEnums.MountingPositions.MountingPosition_VI_40DownInclined20 => Persisted.PersistedMountingPositions.MountingPosition_VI_40DownInclined20,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.OutputSide? ToDomain(this Persisted.PersistedOutputSide? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// Output side has two members, matched by their exact short names.
    /// </summary>
    public static DomainEnums.OutputSide ToDomain(this Persisted.PersistedOutputSide source)
    {
        return source switch
        {
            Persisted.PersistedOutputSide.LA => DomainEnums.OutputSide.LA,
            Persisted.PersistedOutputSide.BS => DomainEnums.OutputSide.BS,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedOutputSide? ToPersisted(this DomainEnums.OutputSide? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes the output side with the same two arms.
    /// </summary>
    public static Persisted.PersistedOutputSide ToPersisted(this DomainEnums.OutputSide source)
    {
        return source switch
        {
            DomainEnums.OutputSide.LA => Persisted.PersistedOutputSide.LA,
            DomainEnums.OutputSide.BS => Persisted.PersistedOutputSide.BS,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.GearBoxRating? ToDomain(this Persisted.PersistedGearBoxRating? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// The gearbox rating has two members. Any other value throws.
    /// </summary>
    public static DomainEnums.GearBoxRating ToDomain(this Persisted.PersistedGearBoxRating source)
    {
        return source switch
        {
            Persisted.PersistedGearBoxRating.GearBoxRating_I => DomainEnums.GearBoxRating.GearBoxRating_I,
            Persisted.PersistedGearBoxRating.GearBoxRating_II => DomainEnums.GearBoxRating.GearBoxRating_II,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedGearBoxRating? ToPersisted(this DomainEnums.GearBoxRating? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes the gearbox rating with the same two arms.
    /// </summary>
    public static Persisted.PersistedGearBoxRating ToPersisted(this DomainEnums.GearBoxRating source)
    {
        return source switch
        {
            DomainEnums.GearBoxRating.GearBoxRating_I => Persisted.PersistedGearBoxRating.GearBoxRating_I,
            DomainEnums.GearBoxRating.GearBoxRating_II => Persisted.PersistedGearBoxRating.GearBoxRating_II,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static DomainEnums.GearboxType? ToDomain(this Persisted.PersistedGearboxType? source)
    {
        return source is not null ? source.Value.ToDomain() : null;
    }

    /// <summary>
    /// GearboxType.None is a stored member meaning a selected value, and it maps to None. It is not
    /// the same as a null gearbox type, which stays null through the nullable overload.
    /// </summary>
    public static DomainEnums.GearboxType ToDomain(this Persisted.PersistedGearboxType source)
    {
        return source switch
        {
            Persisted.PersistedGearboxType.None => DomainEnums.GearboxType.None,
            Persisted.PersistedGearboxType.ParallelShaft => DomainEnums.GearboxType.ParallelShaft,
            Persisted.PersistedGearboxType.RightAngle => DomainEnums.GearboxType.RightAngle,
            Persisted.PersistedGearboxType.Planetary => DomainEnums.GearboxType.Planetary,
            Persisted.PersistedGearboxType.PlanetaryRA => DomainEnums.GearboxType.PlanetaryRA,
            Persisted.PersistedGearboxType.CHPCModule => DomainEnums.GearboxType.CHPCModule,
            Persisted.PersistedGearboxType.CHPCModuleRA => DomainEnums.GearboxType.CHPCModuleRA,
            Persisted.PersistedGearboxType.NGDCMicroDrive => DomainEnums.GearboxType.NGDCMicroDrive,
            Persisted.PersistedGearboxType.Hypoid => DomainEnums.GearboxType.Hypoid,
            Persisted.PersistedGearboxType.CycloConveyor => DomainEnums.GearboxType.CycloConveyor,
            Persisted.PersistedGearboxType.CycloDrive => DomainEnums.GearboxType.CycloDrive,
            Persisted.PersistedGearboxType.ParallelShaftLightweight => DomainEnums.GearboxType.ParallelShaftLightweight,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }

    public static Persisted.PersistedGearboxType? ToPersisted(this DomainEnums.GearboxType? source)
    {
        return source is not null ? source.Value.ToPersisted() : null;
    }

    /// <summary>
    /// Writes a gearbox type. The twelve arms must match the read direction, including None.
    /// </summary>
    public static Persisted.PersistedGearboxType ToPersisted(this DomainEnums.GearboxType source)
    {
        return source switch
        {
            DomainEnums.GearboxType.None => Persisted.PersistedGearboxType.None,
            DomainEnums.GearboxType.ParallelShaft => Persisted.PersistedGearboxType.ParallelShaft,
            DomainEnums.GearboxType.RightAngle => Persisted.PersistedGearboxType.RightAngle,
            DomainEnums.GearboxType.Planetary => Persisted.PersistedGearboxType.Planetary,
            DomainEnums.GearboxType.PlanetaryRA => Persisted.PersistedGearboxType.PlanetaryRA,
            DomainEnums.GearboxType.CHPCModule => Persisted.PersistedGearboxType.CHPCModule,
            DomainEnums.GearboxType.CHPCModuleRA => Persisted.PersistedGearboxType.CHPCModuleRA,
            DomainEnums.GearboxType.NGDCMicroDrive => Persisted.PersistedGearboxType.NGDCMicroDrive,
            DomainEnums.GearboxType.Hypoid => Persisted.PersistedGearboxType.Hypoid,
            DomainEnums.GearboxType.CycloConveyor => Persisted.PersistedGearboxType.CycloConveyor,
            DomainEnums.GearboxType.CycloDrive => Persisted.PersistedGearboxType.CycloDrive,
            DomainEnums.GearboxType.ParallelShaftLightweight => Persisted.PersistedGearboxType.ParallelShaftLightweight,
            _ => throw new UnreachableException($"Unknown enum value: {source}")
        };
    }
}
