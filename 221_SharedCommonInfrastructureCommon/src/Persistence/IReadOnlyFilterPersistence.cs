using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.Persistence;

/// <summary>
/// Counterpart of IFilterPersistence; restoring with a key reads from the storage written under
/// that key.
/// </summary>
public interface IReadOnlyFilterPersistence
{
    /// <summary>
    /// Restore all filters from a device to a drive system
    /// </summary>
    PersistedProductFilterSettings RestoreFilters(SizerDevice sizerDevice);

    /// <summary>
    /// Restore all filters from a device to a drive system registered under a filter key<br/>
    /// </summary>
    PersistedProductFilterSettings RestoreFiltersWithKey(SizerDevice sizerDevice, string filterKey);
}
