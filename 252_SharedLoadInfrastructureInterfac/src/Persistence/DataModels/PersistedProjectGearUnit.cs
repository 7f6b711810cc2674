/*
 * Persisted record pairing a name with a unit identifier; both must be set at creation and cannot
 * be reassigned.
 */
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    public sealed record PersistedProjectGearUnit
    {
        public required string Name { get; init; }
        public required PersistedUnitId UnitId { get; init; }
    }
}
