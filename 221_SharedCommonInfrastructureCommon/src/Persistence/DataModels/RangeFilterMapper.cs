/*
 * Converts lists of range filter criteria to and from their persisted form. Each item is copied
 * field by field: criteria id, minimum and maximum, and each bound's user unit id. A null list
 * gives an empty list, never null.
 */
namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

using Shared.Common.DomainModel.Commons.ProductFilter;

public static class RangeFilterMapper
{
    public static List<PersistedRangeFilterCriteria> ToPersisted(this List<RangeFilterCriteria>? rangeFilterList)
    {
        var persistedCriteriaDataSet = new List<PersistedRangeFilterCriteria>();

        // Returning the empty list here spares callers from handling a null result.
        if (rangeFilterList == null)
        {
            return persistedCriteriaDataSet;
        }
        foreach (var rangeFilter in rangeFilterList)
        {
            // Arguments go in the same order as in the domain constructor, minimum before maximum,
            // each followed by its unit id.
            persistedCriteriaDataSet.Add(new PersistedRangeFilterCriteria(rangeFilter.CriteriaId,
                rangeFilter.MinValue, rangeFilter.MinValueUserUnitId, rangeFilter.MaxValue, rangeFilter.MaxValueUserUnitId));
        }
        return persistedCriteriaDataSet;
    }

    public static List<RangeFilterCriteria> ToDomain(this List<PersistedRangeFilterCriteria>? rangeFilterList)
    {
        var criteriaSet = new List<RangeFilterCriteria>();
        if (rangeFilterList == null)
        {
            return criteriaSet;
        }
        foreach (var rangeFilter in rangeFilterList)
        {
            // The reverse mapping uses the same five fields in the same order, so a round trip
            // keeps every range value and unit.
            criteriaSet.Add(new RangeFilterCriteria(rangeFilter.CriteriaId,
                rangeFilter.MinValue, rangeFilter.MinValueUserUnitId, rangeFilter.MaxValue, rangeFilter.MaxValueUserUnitId));
        }
        return criteriaSet;
    }
}
