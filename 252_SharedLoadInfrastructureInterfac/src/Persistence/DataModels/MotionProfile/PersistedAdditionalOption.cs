namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;

/// <summary>
/// Persisted form of <see cref="Shared.Load.DomainModel.MotionProfile.AdditionalOption"/>: the option id and whether it is chosen.
/// </summary>
public sealed record PersistedAdditionalOption
{
    public required string Id { get; init; }

    public required bool Checked { get; init; }
}
