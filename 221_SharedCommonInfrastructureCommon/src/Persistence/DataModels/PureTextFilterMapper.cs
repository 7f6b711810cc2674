/*
 * Converts lists of pure text filter criteria to and from their persisted form, one new object per
 * item, keeping the criteria id and text value. A null list gives an empty list, never null.
 */
namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

using Shared.Common.DomainModel.Commons.ProductFilter;

public static class PureTextFilterMapper
{
    public static List<PersistedPureTextFilterCriteria> ToPersisted(this List<PureTextFilterCriteria>? pureTextFilterList)
    {
        var persistedCriteriaDataSet = new List<PersistedPureTextFilterCriteria>();
        // Checking for null first is why a missing list maps to an empty one instead of throwing
        // in the loop.
        if (pureTextFilterList == null)
        {
            return persistedCriteriaDataSet;
        }
        foreach (var pureTextFilter in pureTextFilterList)
        {
            // Item order is kept, and duplicates are copied as they are.
            persistedCriteriaDataSet.Add(new PersistedPureTextFilterCriteria(pureTextFilter.CriteriaId, pureTextFilter.TextValue));
        }
        return persistedCriteriaDataSet;
    }

    public static List<PureTextFilterCriteria> ToDomain(this List<PersistedPureTextFilterCriteria>? pureTextFilterList)
    {
        var criteriaSet = new List<PureTextFilterCriteria>();
        if (pureTextFilterList == null)
        {
            return criteriaSet;
        }
        // Builds domain criteria from the same two fields, so a round trip keeps id and text.
        foreach (var pureTextFilter in pureTextFilterList)
        {
            criteriaSet.Add(new PureTextFilterCriteria(pureTextFilter.CriteriaId, pureTextFilter.TextValue));
        }
        return criteriaSet;
    }
}
