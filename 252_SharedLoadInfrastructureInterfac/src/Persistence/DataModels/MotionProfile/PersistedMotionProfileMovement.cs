/*
 * Holds the persisted snapshot of one motion profile movement. Every property is required and
 * init-only, so an object initializer must set each one and the snapshot cannot change afterwards.
 * Most movement quantities use the pinable double and bool types, while the flags and
 * ResultingAngle are plain values.
 */
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using System;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;

/// <summary>
/// Represents a snapshot of <see cref="Shared.Load.DomainModel.MotionProfile.MotionProfileMovement"/>
/// </summary>
public sealed record PersistedMotionProfileMovement
{
    /// <summary>
    /// unique key for every old-version object  in our new version
    /// </summary>
    public required Guid Key { get; init; }

    /// <summary>
    /// Represent the property Index from parent object
    /// </summary>
    public required int Index { get; init; }

    /// <summary>
    /// Represent the property Name from parent object
    /// </summary>
    public required PersistedEditableString Name { get; init; }

    /// <summary>
    /// Represent the property SumOfPins from parent object
    /// </summary>
    public required int SumOfPins { get; init; }

    /// <summary>
    /// Velocity, acceleration, jerk, distance, timing and the added loads all share the pinable
    /// double type.
    /// </summary>
    public required PersistedPinableDouble MaxVelocity { get; init; }

    public required PersistedPinableDouble Acceleration { get; init; }

    public required PersistedPinableDouble Jerk { get; init; }

    public required PersistedPinableDouble RoundingTime { get; init; }

    public required PersistedPinableDouble Distance { get; init; }

    public required PersistedPinableDouble Duration { get; init; }

    public required PersistedPinableDouble PauseTime { get; init; }

    /// <summary>
    /// Pause and rounding kinds are persisted as their own enum types rather than as pinable
    /// values.
    /// </summary>
    public required PersistedPauseType PauseType { get; init; }

    public required PersistedPinableDouble Deceleration { get; init; }

    public required PersistedPinableDouble AdditionalMass { get; init; }

    public required PersistedPinableDouble PolarDistance { get; init; }

    public required PersistedPinableDouble PolarAngle { get; init; }

    public required PersistedPinableDouble AdditionalForce { get; init; }

    public required PersistedPinableDouble AdditionalInertia { get; init; }

    public required PersistedPinableDouble AdditionalTorque { get; init; }

    public required PersistedPinableDouble AdditionalAngle { get; init; }

    /// <summary>
    /// A plain bool, unlike the pinable shape flags below, so it stores no pinned state.
    /// </summary>
    public required bool IsValid { get; init; }

    /// <summary>
    /// Trapezoid, Triangle and Stepwise are stored as separate pinable flags, not as one choice.
    /// </summary>
    public required PersistedPinableBool Trapezoid { get; init; }

    public required PersistedPinableBool Triangle { get; init; }

    public required PersistedPinableBool Stepwise { get; init; }

    public required PersistedPinableBool IsBackWard { get; init; }

    public required PersistedRoundingType RoundingType { get; init; }

    public required bool RecalculationNeedsInCaseOfJerk { get; init; }

    public required bool IsProfileSelectorValid { get; init; }

    public required bool IsMotionDirectionValid { get; init; }

    /// <summary>
    /// A plain double with no pinned state, unlike the pinable quantities above.
    /// </summary>
    public required double ResultingAngle { get; init; }
}
