/*
 * Stores the electrical braking settings of a motion profile as one immutable record. Every member
 * is required, so an object initializer that leaves one out does not compile, and the record's
 * generated equality compares all twelve members.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;

/// <summary>
/// Persisted form of an ElectricalBrakingRampData (the electrical braking inputs of a motion profile).
/// </summary>
public sealed record PersistedElectricalBrakingRampData
{
    /// <summary>
    /// The only plain value; every other input except the selected movement goes through a pinable
    /// wrapper.
    /// </summary>
    public required bool ElectricalBrakingEnabled { get; init; }

    public required PersistedBrakeMovementItem SelectedMovement { get; init; }

    public required PersistedPinableDouble MaximumDeceleration { get; init; }

    public required PersistedPinableDouble DurationOfDeceleration { get; init; }

    public required PersistedPinableDouble DistanceOfDeceleration { get; init; }

    public required PersistedPinableBool IsBackward { get; init; }

    public required PersistedPinableDouble MaxVelocity { get; init; }

    public required PersistedPinableDouble AdditionalMass { get; init; }

    public required PersistedPinableDouble AdditionalMomentOfInertia { get; init; }

    public required PersistedPinableDouble AdditionalForce { get; init; }

    public required PersistedPinableDouble AdditionalTorque { get; init; }

    public required PersistedPinableDouble AdditionalAngleOfInclination { get; init; }
}
