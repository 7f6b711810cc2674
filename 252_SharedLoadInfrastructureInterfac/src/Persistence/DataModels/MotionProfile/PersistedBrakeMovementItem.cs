namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;

/// <summary>
/// Persisted form of a BrakeMovementItem: the brake movement type and the key of the movement it refers to.
/// </summary>
public sealed record PersistedBrakeMovementItem
{
    public required PersistedBrakeMovementType Type { get; init; }

    public Guid? MovementKey { get; init; }
}
