/*
 * Converts lists of selection filter criteria to and from their persisted form, keeping each
 * criteria id with its selected values. A null list gives an empty list, so mapping never returns
 * null.
 */
namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

using Shared.Common.DomainModel.Commons.ProductFilter;

public static class SelectionFilterMapper
{
    public static List<PersistedSelectionFilterCriteria> ToPersisted(this List<SelectionFilterCriteria>? selectionFilterList)
    {
        var persistedCriteriaDataSet = new List<PersistedSelectionFilterCriteria>();
         
        // A missing list counts as having no selection criteria.
        if (selectionFilterList == null)
        {
            return persistedCriteriaDataSet;
        }
        foreach (var selectionFilter in selectionFilterList)
        {
            // The selected values collection is passed to the constructor as it is; item order
            // follows the input.
            persistedCriteriaDataSet.Add(new PersistedSelectionFilterCriteria(selectionFilter.CriteriaId, selectionFilter.SelectedValues));
        }
        return persistedCriteriaDataSet;
    }

    public static List<SelectionFilterCriteria> ToDomain(this List<PersistedSelectionFilterCriteria>? selectionFilterList)
    {
        var criteriaSet = new List<SelectionFilterCriteria>();
        if (selectionFilterList == null)
        {
            return criteriaSet;
        }
        foreach (var selectionFilter in selectionFilterList)
        {
            // Mirrors ToPersisted in the other direction, one domain criteria object per persisted
            // item.
            criteriaSet.Add(new SelectionFilterCriteria(selectionFilter.CriteriaId, selectionFilter.SelectedValues));
        }
        return criteriaSet;
    }
}
