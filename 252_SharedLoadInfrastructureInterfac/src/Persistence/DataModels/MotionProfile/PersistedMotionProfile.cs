namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;

/// <summary>
/// Persisted form of <see cref="Shared.Load.DomainModel.MotionProfile.MotionProfile"/>: its movements in order and the
/// stored validation flags.
/// </summary>
public sealed record PersistedMotionProfile
{
    public required List<PersistedMotionProfileMovement> Movements { get; init; }

    public required bool IsValid { get; init; }

    public required bool IsValidated { get; init; }

    public required bool IsDecelerationVisible { get; init; }

    public required PersistedModelType ModelType { get; init; }
}
