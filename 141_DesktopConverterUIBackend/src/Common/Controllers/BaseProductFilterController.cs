// The product filter of a converter's base-type list (suitability, power, rated current); missing from the first commit, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Backend.Common.Controllers;

/// <summary>
/// Holds the filters the converter of an axis is searched with. They are read from the converter's stored product
/// filter settings, and written back to it with the filters of the derived controller.
/// </summary>
public abstract class BaseProductFilterController : IController
{
    protected BaseProductFilterController(IChangeObserver changeObserver, IAxis axis)
    {
        ChangeObserver = changeObserver;
        Axis = axis;
        SuitabilityFilter = new FilterEnumSelect(FilterCriteria.FilterID_Suitability,
        [
            new FilterEntry(FilterCriteria.FilterEntry_SuitablesOnly, false),
            new FilterEntry(FilterCriteria.FilterEntry_NonSuitablesOnly, false),
        ]);
        PowerFilter = new FilterRange(FilterCriteria.FilterID_Power, UnitGroupId.Power);
        RatedCurrentFilter = new FilterRange(FilterCriteria.FilterID_RatedCurrent, UnitGroupId.Current);
        UpdateStandardFilters();
    }

    /// <summary>Raised when the filters were read again or stored.</summary>
    public event EventHandler FilterChanged;

    public FilterEnumSelect SuitabilityFilter { get; }

    public FilterRange PowerFilter { get; }

    public FilterRange RatedCurrentFilter { get; }

    protected IChangeObserver ChangeObserver { get; }

    protected IAxis Axis { get; }

    protected IConverter Converter => Axis?.GetConverter();

    public void Initialize()
    {
        UpdateStandardFilters();
        UpdateCustomFilters();
        FilterChanged?.Invoke(this, EventArgs.Empty);
    }

    public void Deinitialize()
    {
    }

    /// <summary>The settings the filters stand for now: the standard filters and those of the derived controller.</summary>
    public ProductFilterSettings GetActualProductFilterSettings()
    {
        var selection = new List<SelectionFilterCriteria>();
        var ranges = new List<RangeFilterCriteria>();
        SelectionFilterCriteria suitability = ProductFilterControllerHelper.GetCriteriaFromFilter(SuitabilityFilter);
        if (suitability != null)
        {
            selection.Add(suitability);
        }

        foreach (FilterRange range in new[] { PowerFilter, RatedCurrentFilter })
        {
            RangeFilterCriteria criteria = ProductFilterControllerHelper.GetCriteriaFromRangeFilter(range);
            if (criteria != null)
            {
                ranges.Add(criteria);
            }
        }

        ExtendProductFilterSettings(selection, ranges);
        return new ProductFilterSettings(selection, ranges, new List<PureTextFilterCriteria>());
    }

    /// <summary>Writes the current filters to the converter.</summary>
    public void StoreProductFilterSettings()
    {
        ProductFilterSettings settings = GetActualProductFilterSettings();
        Converter?.SetProductFilterSettings(settings.SelectionFilter, settings.RangeFilter);
        FilterChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Reads the filters of the derived controller from the stored settings.</summary>
    protected abstract void UpdateCustomFilters();

    /// <summary>Adds the criteria of the derived controller's filters.</summary>
    protected abstract void ExtendProductFilterSettings(IList<SelectionFilterCriteria> selectionFilterCriterias,
        IList<RangeFilterCriteria> rangeFilterCriterias);

    private void UpdateStandardFilters()
    {
        ProductFilterSettings settings = ((IReadOnlyBaseConverter)Converter)?.GetProductFilterSettings();
        SuitabilityFilter.DeactivateAllFilterEntries();
        SelectionFilterCriteria suitability = settings?.SelectionFilter?.Find(x => x.CriteriaId == SuitabilityFilter.FilterId);
        if (suitability != null)
        {
            FilterEnumSelect.SetFilterFromSelectionCriteria(SuitabilityFilter, suitability);
        }

        foreach (FilterRange range in new[] { PowerFilter, RatedCurrentFilter })
        {
            RangeFilterCriteria criteria = settings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == range.FilterId);
            range.MinValue = criteria?.MinValue;
            range.MinValueUserUnitId = criteria?.MinValueUserUnitId ?? default;
            range.MaxValue = criteria?.MaxValue;
            range.MaxValueUserUnitId = criteria?.MaxValueUserUnitId ?? default;
        }
    }
}
