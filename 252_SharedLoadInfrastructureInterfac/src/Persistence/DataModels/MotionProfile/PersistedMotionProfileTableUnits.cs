/*
 * Holds the unit identifier that goes with each of twenty motion-profile quantities, from distance
 * and timing through additional loads, jerk and polar coordinates, as one persisted value.
 */
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;

/// <summary>
/// As a record, two instances are equal only when all twenty unit identifiers compare equal, and
/// because the setters are init-only, a change is made through a with expression that yields a new
/// instance.
/// </summary>
public sealed record PersistedMotionProfileTableUnits
{
    /// <summary>
    /// Every property is required, so an object initializer that leaves any of them out does not
    /// compile.
    /// </summary>
    public required PersistedUnitId DistanceUnit { get; init; }
    public required PersistedUnitId DurationUnit { get; init; }
    public required PersistedUnitId MaxVelocityUnit { get; init; }
    public required PersistedUnitId AccelerationUnit { get; init; }
    public required PersistedUnitId DecelerationUnit { get; init; }
    public required PersistedUnitId PauseTimeUnit { get; init; }
    public required PersistedUnitId PositionUnit { get; init; }
    public required PersistedUnitId AccelerationTimeUnit { get; init; }
    public required PersistedUnitId ConstantTimeUnit { get; init; }
    public required PersistedUnitId DecelerationTimeUnit { get; init; }
    public required PersistedUnitId CumulatedTimeUnit { get; init; }
    public required PersistedUnitId AdditionalMassUnit { get; init; }
    public required PersistedUnitId AdditionalForceUnit { get; init; }
    public required PersistedUnitId AdditionalInertiaUnit { get; init; }
    public required PersistedUnitId AdditionalTorqueUnit { get; init; }
    public required PersistedUnitId AdditionalAngleUnit { get; init; }
    public required PersistedUnitId JerkUnit { get; init; }
    public required PersistedUnitId RoundingTimeUnit { get; init; }
    /// <summary>
    /// The polar units are separate from DistanceUnit and AdditionalAngleUnit, so each can carry
    /// its own unit.
    /// </summary>
    public required PersistedUnitId PolarDistanceUnit { get; init; }
    public required PersistedUnitId PolarAngleUnit { get; init; }
}
