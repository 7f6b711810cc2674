/*
 * Immutable persisted settings of a line module; every property is required, so each object
 * initializer must set all three values.
 */
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels
{
	public sealed record PersistedLineModulePropertyContainer
	{
		public required double SamplingTime { get; init; }

		public required bool IsFirstLineModuleOnCu { get; init; }

		public required PersistedTypeOfConstruction TypeOfConstruction { get; init; }
	}
}
