/*
 * Copies domain load objects into Persisted* objects through extension methods all named
 * ToPersisted, one per source type, so overload resolution picks the mapper. A LoadCycleData is
 * mapped by mapping its Load, which in turn maps each segment and each significance set in list
 * order. LoadCharacteristicData maps its scalar values and its additional load points, and a
 * NullablePinnableDouble maps its optional validation property. Enum fields cross over by numeric
 * value through ConvertEnum. Every mapper starts with a null check, so a null object handed to one
 * of them ends in an ArgumentNullException.
 */
using System.Diagnostics;

using Shared.Common.DomainModel;
using Shared.Load.DomainModel;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Provides methods to map between load model and load persistence model objects.
/// </summary>
public static class LoadCyclePersistenceMapper4Migration
{
    /// <summary>
    /// Converts an enum to another enum type by numeric value, not by member name: a source whose
    /// value is 2 becomes whatever target member is defined as 2. Both enums need int as their
    /// underlying type, because the source is unboxed to int for the check and then unboxed as the
    /// target type.
    /// </summary>
    public static TTargetEnum ConvertEnum<TSourceEnum, TTargetEnum>(this TSourceEnum source)
        where TSourceEnum : Enum
        where TTargetEnum : Enum
    {
        // A value with no matching target member throws UnreachableException rather than yielding
        // an undefined target value.
        if (!Enum.IsDefined(typeof(TTargetEnum), (int)(object)source))
            throw new UnreachableException($"Unknown enum value: {source}");

        return (TTargetEnum)(object)source;
    }

    /// <summary>
    /// Converts a domain load segment to a persistence load segment.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <returns>
    /// the persisted load segment.
    /// </returns>
    public static PersistedLoadSegment ToPersisted(this LoadSegment source)
    {
        ArgumentNullException.ThrowIfNull(source);
        // Copies each segment field unchanged; only PauseType is converted, by numeric value.
        return new()
        {
            Duration = source.Duration,
            StartSpeed = source.StartSpeed,
            EndSpeed = source.EndSpeed,
            StartEffect = source.StartEffect,
            EndEffect = source.EndEffect,
            StartEffectStatic = source.StartEffectStatic,
            EndEffectStatic = source.EndEffectStatic,
            Brake = source.Brake,
            PauseType = source.PauseType.ConvertEnum<PauseType, PersistedPauseType>(),
            MaxInertia = source.MaxInertia,
            StartAcceleration = source.StartAcceleration,
            EndAcceleration = source.EndAcceleration,
            AccelRun = source.AccelRun,
        };
    }

    /// <summary>
    /// Converts a domain significances to a persistence significances.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <returns>
    /// the persisted significances.
    /// </returns>
    public static PersistedSignificances ToPersisted(this Significances source)
    {
        ArgumentNullException.ThrowIfNull(source);
        // Copies the seven cell significances one to one.
        return new()
        {
            DurationSignificance = source.DurationSignificance,
            EndSpeedSignificance = source.EndSpeedSignificance,
            StartTorqueSignificance = source.StartTorqueSignificance,
            EndTorqueSignificance = source.EndTorqueSignificance,
            StartAccelerationSignificance = source.StartAccelerationSignificance,
            EndAccelerationSignificance = source.EndAccelerationSignificance,
            MassInertiaSignificance = source.MassInertiaSignificance,
        };
    }

    /// <summary>
    /// Converts a domain load characteristic data to a persistence load characteristic data.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <returns>
    /// the persisted load characteristic data.
    /// </returns>
    public static PersistedLoadCharacteristicData ToPersisted(this LoadCharacteristicData source)
    {
        ArgumentNullException.ThrowIfNull(source);
        // Each scalar property goes through its own ToPersisted overload. AdditionalLoadPoints is
        // mapped item by item into a new list in the same order, and the two enum properties are
        // converted by numeric value.
        return new PersistedLoadCharacteristicData
        {
            MinLoadSpeed = source.MinLoadSpeed.ToPersisted(),
            CornerLoadSpeed = source.CornerLoadSpeed.ToPersisted(),
            MaxLoadSpeed = source.MaxLoadSpeed.ToPersisted(),
            BaseLoadTorque = source.BaseLoadTorque.ToPersisted(),
            OverloadTorqueAtCornerLoadSpeed = source.OverloadTorqueAtCornerLoadSpeed.ToPersisted(),
            OverloadTorqueAtMaxLoadSpeed = source.OverloadTorqueAtMaxLoadSpeed.ToPersisted(),
            OverloadPowerAtCornerLoadSpeed = source.OverloadPowerAtCornerLoadSpeed.ToPersisted(),
            OverloadPowerAtMaxLoadSpeed = source.OverloadPowerAtMaxLoadSpeed.ToPersisted(),
            AdditionalLoadPoints = source.AdditionalLoadPoints
                .ConvertAll<PersistedAdditionalLoadPoint>(point => point.ToPersisted()),
            LoadCharacteristicInputType = source.LoadCharacteristicInputType
                .ConvertEnum<InputType, PersistedInputType>(),
            BaseLoadPower = source.BaseLoadPower.ToPersisted(),
            IsValid = source.IsValid,
            CharacteristicType = source.CharacteristicType
                .ConvertEnum<CharacteristicType, PersistedCharacteristicType>(),
            IsSimpleSelection = source.IsSimpleSelection
        };
    }

    /// <summary>
    /// Converts a domain additional load point to a persistence additional load point.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <returns>
    /// the persisted additional load point.
    /// </returns>
    public static PersistedAdditionalLoadPoint ToPersisted(this AdditionalLoadPoint source)
    {
        ArgumentNullException.ThrowIfNull(source);
        // Index is copied unchanged, so point numbering survives the mapping.
        return new()
        {
            LoadSpeed = source.LoadSpeed.ToPersisted(),
            BaseLoadTorque = source.BaseLoadTorque.ToPersisted(),
            OverloadTorque = source.OverloadTorque.ToPersisted(),
            BaseLoadPower = source.BaseLoadPower.ToPersisted(),
            OverloadPower = source.OverloadPower.ToPersisted(),
            IsValid = source.IsValid,
            Index = source.Index,
        };
    }

    // NOTE: needed for migration
    public static PersistedNullablePinnableDouble ToPersisted(this NullablePinnableDouble source)
    {
        ArgumentNullException.ThrowIfNull(source);
        // Copies the value, attained value, bounds, flags, significance and description.
        // ValidationProperty is mapped only when present and otherwise stays null.
        return new()
        {
            Value = source.Value,
            AttainedValue = source.AttainedValue,

            IsAttainedValueAccepted = source.IsAttainedValueAccepted,

            MinValue = source.MinValue,
            MaxValue = source.MaxValue,

            IsEditable = source.IsEditable,
            IsPinVisible = source.IsPinVisible,

            IsValid = source.IsValid,
            IsEdited = source.IsEdited,
            Significance = source.Significance,
            Description = source.Description,
            ValidationProperty = source.ValidationProperty?.ToPersisted()
        };
    }

    /// <summary>
    /// Called by the NullablePinnableDouble mapper for its optional validation property.
    /// </summary>
    public static PersistedCalculationValidationProperty ToPersisted(
        this CalculationValidationProperty source)
    {
        ArgumentNullException.ThrowIfNull(source);
        // Only the minimum and maximum are carried over.
        return new()
        {
            MinValue = source.MinValue,
            MaxValue = source.MaxValue
        };
    }

    /// <summary>
    /// Converts a domain load to a persistence load.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <returns>
    /// the persisted load.
    /// </returns>
    public static PersistedLoad ToPersisted(this Load source)
    {
        ArgumentNullException.ThrowIfNull(source);
        // Segments and significances become new lists in source order. The two pinnable properties
        // are reduced to their Value, so their bounds, flags and other metadata are not part of
        // the persisted load.
        return new()
        {
            LoadName = source.LoadName,
            LoadSegments = source.LoadSegments.ConvertAll(segment => segment.ToPersisted()),
            Significances = source.Significances.ConvertAll(significance => significance.ToPersisted()),
            AdditionalInertiaMotorSide = source.AdditionalInertiaMotorSide.Value,
            FrictionInBreak = source.FrictionInBreak.Value,
            HasBrakeOn = source.HasBrakeOn
        };
    }

    // NOTE: need for migration
    public static PersistedLoadCycleData ToPersisted(this LoadCycleData source)
    {
        ArgumentNullException.ThrowIfNull(source);
        // Only the Load is mapped; a null Load throws ArgumentNullException from the Load mapper.
        return new()
        {
            Load = source.Load.ToPersisted()
        };
    }
}
