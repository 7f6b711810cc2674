/*
 * Immutable persisted record that pairs a function module performance with an enabled flag. Both
 * must be set at initialization.
 */
namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;

public sealed record PersistedPerformanceModule
{
    public required PersistedFunctionModulePerformance Performance { get; init; }

    public required bool IsEnabled { get; init; }
}
