using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.Persistence;

/// <summary>
/// Filters are stored per device, either in the default storage or under a filter key.
/// </summary>
public interface IFilterPersistence : IReadOnlyFilterPersistence
{
    /// <summary>
    /// Store all filters from a drive system to a device
    /// </summary>
    /// <remarks>
    /// Use the 'Initialize' function before invoking this method to initialize the filters.
    /// </remarks>
    void StoreFilters(SizerDevice sizerDevice, PersistedProductFilterSettings filters);

    /// <summary>
    /// Store all filters from a drive system to a device, at alternative filter storages<br/>
    /// </summary>
    void StoreFiltersWithKey(SizerDevice sizerDevice, PersistedProductFilterSettings filters, string filterKey);

    /// <summary>
    /// Removes all stored filters; the two methods below remove only a single series filter each.
    /// </summary>
    void DeleteFilters(SizerDevice sizerDevice);
    void DeleteProductSeriesFilter(SizerDevice sizerDevice);
    void DeleteGearboxSeriesFilter(SizerDevice sizerDevice);
}
