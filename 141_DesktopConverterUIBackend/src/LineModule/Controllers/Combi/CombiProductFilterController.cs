// The product filter of the Combi line module's base-type list (suitability, power, product series); missing from the first commit, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;

/// <summary>
/// Holds the filters the Combi is searched with, read from and written to the line module's product filter settings.
/// </summary>
public class CombiProductFilterController : IController
{
    private readonly ILineModule _lineModule;

    public CombiProductFilterController(ILineModule lineModule)
    {
        _lineModule = lineModule;
        UpdateFilters();
    }

    /// <summary>Raised when the filters were read again or stored.</summary>
    public event EventHandler FilterChanged;

    public FilterEnumSelect SuitabilityFilter { get; private set; }

    public FilterRange PowerFilter { get; } = new(FilterCriteria.FilterID_RatedPower, UnitGroupId.Power);

    public FilterEnumSelect ProductSeriesFilter { get; private set; }

    public void Initialize()
    {
        UpdateFilters();
        FilterChanged?.Invoke(this, EventArgs.Empty);
    }

    public void Deinitialize()
    {
    }

    public ProductFilterSettings GetActualProductFilterSettings()
    {
        var selection = new[] { SuitabilityFilter, ProductSeriesFilter }
            .Select(ProductFilterControllerHelper.GetCriteriaFromFilter)
            .Where(c => c != null)
            .ToList();
        var ranges = new List<RangeFilterCriteria>();
        RangeFilterCriteria power = ProductFilterControllerHelper.GetCriteriaFromRangeFilter(PowerFilter);
        if (power != null)
        {
            ranges.Add(power);
        }

        return new ProductFilterSettings(selection, ranges, new List<PureTextFilterCriteria>());
    }

    /// <summary>Writes the current filters to the line module.</summary>
    public void StoreProductFilterSettings()
    {
        ProductFilterSettings settings = GetActualProductFilterSettings();
        _lineModule?.SetProductFilterSettings(settings.SelectionFilter, settings.RangeFilter);
        FilterChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The suitability entries are fixed; the product series offered are those the stored settings name.
    /// </summary>
    private void UpdateFilters()
    {
        ProductFilterSettings settings = _lineModule?.GetProductFilterSettings();
        SelectionFilterCriteria suitability = settings?.SelectionFilter?.Find(x => x.CriteriaId == FilterCriteria.FilterID_Suitability);
        SuitabilityFilter = new FilterEnumSelect(FilterCriteria.FilterID_Suitability,
        [
            new FilterEntry(FilterCriteria.FilterEntry_SuitablesOnly, false),
            new FilterEntry(FilterCriteria.FilterEntry_NonSuitablesOnly, false),
        ]);
        FilterEnumSelect.SetFilterFromSelectionCriteria(SuitabilityFilter, suitability);

        SelectionFilterCriteria series = settings?.SelectionFilter?.Find(x => x.CriteriaId == FilterCriteria.FilterID_ProductSeries);
        ProductSeriesFilter = new FilterEnumSelect(FilterCriteria.FilterID_ProductSeries,
            (series?.SelectedValues ?? []).Select(id => new FilterEntry(id, true)).ToList());

        RangeFilterCriteria power = settings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == PowerFilter.FilterId);
        PowerFilter.MinValue = power?.MinValue;
        PowerFilter.MinValueUserUnitId = power?.MinValueUserUnitId ?? default;
        PowerFilter.MaxValue = power?.MaxValue;
        PowerFilter.MaxValueUserUnitId = power?.MaxValueUserUnitId ?? default;
    }
}
