/*
 * Immutable persisted performance setting: a level and two optional sampling values. Each one must
 * be given at initialization, even when it is null.
 */
namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;

public sealed record PersistedPerformance
{
    public required PersistedPerformanceLevel Level { get; init; }

    public required double? FirstSampling { get; init; }

    public required double? SecondSampling { get; init; }
}
