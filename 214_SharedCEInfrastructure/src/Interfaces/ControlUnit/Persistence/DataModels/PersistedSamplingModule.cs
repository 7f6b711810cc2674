/*
 * Immutable persisted sampling settings for basic positioner and position control, plus an enabled
 * flag. All three are required at initialization.
 */
namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;

public sealed record PersistedSamplingModule
{
    public required PersistedSampling BasicPositioner { get; init; }

    public required PersistedSampling PositionControl { get; init; }

    public required bool IsEnabled { get; init; }
}
