/*
 * Extension methods that convert product filter settings between the domain form and the persisted
 * form. Each of the three criteria lists, selection, range and pure text, is handed to its own
 * list mapper.
 */
using Shared.Common.DomainModel.Commons.ProductFilter;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public static class ProductFilterSettingsMapper
{
    public static PersistedProductFilterSettings ToPersisted(this ProductFilterSettings productFilter)
    {
        // Null settings become persisted settings with three empty lists, so callers never get
        // null back.
        if (productFilter == null)
        {
            return new PersistedProductFilterSettings(new List<PersistedSelectionFilterCriteria>(),
                new List<PersistedRangeFilterCriteria>(), new List<PersistedPureTextFilterCriteria>());
        }
        // Null lists inside the settings also come back empty, because each list mapper returns an
        // empty list for null.
        return new PersistedProductFilterSettings(productFilter.SelectionFilter.ToPersisted(),
            productFilter.RangeFilter.ToPersisted(), productFilter.PureTextFilter.ToPersisted());
    }

    public static ProductFilterSettings ToDomain(this PersistedProductFilterSettings productFilter)
    {
        if (productFilter == null)
        {
            // Mirrors ToPersisted: null persisted settings map to domain settings with three empty
            // criteria lists.
            return new ProductFilterSettings(new List<SelectionFilterCriteria>(), new List<RangeFilterCriteria>(), new List<PureTextFilterCriteria>());
        }
        return new ProductFilterSettings(productFilter.SelectionFilter.ToDomain(),
            productFilter.RangeFilter.ToDomain(), productFilter.PureTextFilter.ToDomain());
    }
}
