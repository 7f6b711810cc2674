/*
 * Stores the unit chosen for each quantity in a motion profile's braking requirements, with one
 * required unit id per quantity; only the linear and angular maximum decelerations also store a
 * unit group id.
 */
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;

/// <summary>
/// Because the members are required and init-only, every unit must be set in the object initializer
/// and cannot change afterwards. As a record, two instances are equal when all of their unit ids
/// and group ids match.
/// </summary>
public sealed record PersistedMotionProfileBrakingRequirementsUnits
{
    public required PersistedUnitId MaximumDecelerationUnit { get; init; }
    /// <summary>
    /// This group is kept beside the unit above and is set together with it.
    /// </summary>
    public required PersistedUnitGroupId MaximumDecelerationUnitGroup { get; init; }

    public required PersistedUnitId MaximumAngularDecelerationUnit { get; init; }
    public required PersistedUnitGroupId MaximumAngularDecelerationUnitGroup { get; init; }

    public required PersistedUnitId DurationOfDecelerationUnit { get; init; }
    public required PersistedUnitId DistanceOfDecelerationUnit { get; init; }
    public required PersistedUnitId AngularDistanceOfDecelerationUnit { get; init; }

    public required PersistedUnitId MaximumVelocityUnit { get; init; }
    public required PersistedUnitId MaximumAngularVelocityUnit { get; init; }

    public required PersistedUnitId AdditionalMassUnit { get; init; }
    public required PersistedUnitId AdditionalMomentOfInertiaUnit { get; init; }
    public required PersistedUnitId AdditionalForceUnit { get; init; }
    public required PersistedUnitId AdditionalTorqueUnit { get; init; }
    public required PersistedUnitId AdditionalAngleOfInclinationUnit { get; init; }

    public required PersistedUnitId KineticAndPotentialEnergyDissipatedUnit { get; init; }
    public required PersistedUnitId TorqueRequiredForBrakingUnit { get; init; }
    public required PersistedUnitId ForceRequiredForBrakingUnit { get; init; }

    public required PersistedUnitId PeakPowerDissipatedUnit { get; init; }
}
