/*
 * Persisted settings of the function modules held by an axis container, compared by value as a
 * sealed record.
 */
namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels
{
	public sealed record PersistedFunctionModuleContainer
	{
		public required PersistedPerformanceModule SetpointChanel { get; init; }
		
		public required PersistedPerformanceModule ExtendedBrakeControl { get; init; }
		
		public required PersistedPerformanceModule TechnologyController { get; init; }
		
		public required PersistedPerformanceModule ExtendedMessages { get; init; }
		
		/// <summary>
		/// The basic positioner is the only module here stored as a sampling module rather than a
		/// performance module.
		/// </summary>
		public required PersistedSamplingModule BasicPositioner { get; init; }
	}
}
