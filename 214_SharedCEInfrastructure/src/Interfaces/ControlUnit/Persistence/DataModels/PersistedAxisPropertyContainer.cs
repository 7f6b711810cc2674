/*
 * Immutable persisted data for one axis, pairing its performance data with its function module
 * settings.
 */
namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels
{
	public sealed record PersistedAxisPropertyContainer
	{
		public required PersistedPerformance Performance { get; init; }
		public required PersistedFunctionModuleContainer FunctionModules { get; init; }
	}
}
