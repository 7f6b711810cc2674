// The product filter of a motor's base-type list; missing from the first commit, written from its callers (181's factory, 183's view models) like 141's converter filter controllers.
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Backend;

/// <summary>
/// Holds the filters the motor of an axis is searched with. They are read from the motor's stored product filter
/// settings on Initialize, and written back to it by StoreProductFilterSettings.
/// </summary>
public class ProductFilterController : IProductFilterController
{
    /// <summary>
    /// Only UpdateSeriesFilters uses this service, and it calls it synchronously on every
    /// Initialize.
    /// </summary>
    private readonly IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> _seriesFilterService;

    /// <summary>
    /// Every filter starts empty here and gets its values only in Initialize. ProductSeriesFilter
    /// starts with no entries and is replaced by a new object in UpdateSeriesFilters, so a
    /// reference taken before Initialize keeps the old, empty one.
    /// </summary>
    public ProductFilterController(IAxis axis, IChangeObserver changeObserver,
        IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> seriesFilterService)
    {
        Axis = axis;
        ChangeObserver = changeObserver;
        _seriesFilterService = seriesFilterService;
        // Both suitability entries start unselected. With neither selected,
        // StoreProductFilterSettings writes no suitability criterion.
        SuitabilityFilter = new FilterEnumSelect(FilterCriteria.FilterID_Suitability,
        [
            new FilterEntry(FilterCriteria.FilterEntry_SuitablesOnly, false),
            new FilterEntry(FilterCriteria.FilterEntry_NonSuitablesOnly, false),
        ]);
        // Each range filter carries a unit group. Initialize restores the user-unit ids stored
        // with its bounds.
        ShaftHeightFilter = new FilterRange(FilterCriteria.FilterID_ShaftHeight, UnitGroupId.ShaftHeight);
        WidthFilter = new FilterRange(FilterCriteria.FilterID_Width, UnitGroupId.Length);
        PowerFilter = new FilterRange(FilterCriteria.FilterID_Power, UnitGroupId.Power);
        MotorInertiaRatioFilter = new FilterRange(FilterCriteria.FilterID_InertiaRatio, UnitGroupId.Ratio);
        // No list of utilization steps is held anywhere in the tree: the filter offers none until one is given.
        ThermalUtilizationFilter = new FilterEnumRange(FilterCriteria.FilterID_ThermalUtilization, UnitGroupId.MachineUtilisation, [], []);
        ProductSeriesFilter = new FilterEnumSelect(FilterCriteria.FilterID_ProductSeries, []);
        InternalMotorTypeFilter = new FilterPureText(FilterCriteria.FilterID_InternalMotorType);
        MotorArticleNumberFilter = new FilterPureText(FilterCriteria.FilterID_MotorArticleNumber);
    }

    /// <summary>Raised when the filters were read again or stored.</summary>
    public event EventHandler FilterChanged;

    public FilterEnumSelect SuitabilityFilter { get; set; }

    public FilterRange ShaftHeightFilter { get; set; }

    public FilterRange WidthFilter { get; set; }

    public FilterRange PowerFilter { get; set; }

    public FilterEnumRange ThermalUtilizationFilter { get; set; }

    public FilterEnumSelect ProductSeriesFilter { get; set; }

    public FilterRange MotorInertiaRatioFilter { get; set; }

    public FilterPureText InternalMotorTypeFilter { get; set; }

    public FilterPureText MotorArticleNumberFilter { get; set; }

    protected IAxis Axis { get; }

    protected IChangeObserver ChangeObserver { get; }

    /// <summary>
    /// This is evaluated on every access, so each Initialize or store reads the motor the axis
    /// holds at that moment. A null motor makes the settings read give null and the final write do
    /// nothing.
    /// </summary>
    private IMotor Motor => Axis?.GetMotor();

    /// <summary>The selection filters stored as selection criteria; a derived controller adds its own.</summary>
    protected virtual IEnumerable<FilterEnumSelect> SelectFilters => [SuitabilityFilter, ProductSeriesFilter];

    /// <summary>The range filters stored as range criteria; a derived controller adds its own.</summary>
    protected virtual IEnumerable<FilterRange> RangeFilters => [ShaftHeightFilter, WidthFilter, PowerFilter, MotorInertiaRatioFilter];

    /// <summary>
    /// Unlike the select and range lists, this one is not virtual, so a derived controller cannot
    /// add text filters.
    /// </summary>
    private IEnumerable<FilterPureText> PureTextFilters => [InternalMotorTypeFilter, MotorArticleNumberFilter];

    public void Initialize()
    {
        // UpdateSeriesFilters runs after the read but before the loop. It replaces
        // ProductSeriesFilter, and SelectFilters is rebuilt on each access, so the loop restores
        // the stored selection into the new object.
        ProductFilterSettings settings = Motor?.GetProductFilterSettings();
        UpdateSeriesFilters();
        foreach (FilterEnumSelect select in SelectFilters)
        {
            // Clearing first means a filter without a stored criterion ends with nothing selected
            // instead of keeping an earlier selection.
            select.DeactivateAllFilterEntries();
            // Find returns the first match, so a second criterion with the same id is ignored.
            SelectionFilterCriteria criteria = settings?.SelectionFilter?.Find(x => x.CriteriaId == select.FilterId);
            if (criteria != null)
            {
                FilterEnumSelect.SetFilterFromSelectionCriteria(select, criteria);
            }
        }

        foreach (FilterRange range in RangeFilters)
        {
            RangeFilterCriteria criteria = settings?.RangeFilter?.Find(x => x.CriteriaId == range.FilterId);
            // Without a criterion, both bounds become null and both unit ids fall back to default,
            // so a range missing from the settings is cleared.
            range.MinValue = criteria?.MinValue;
            range.MinValueUserUnitId = criteria?.MinValueUserUnitId ?? default;
            range.MaxValue = criteria?.MaxValue;
            range.MaxValueUserUnitId = criteria?.MaxValueUserUnitId ?? default;
        }

        RangeFilterCriteria thermal = settings?.ThermalUtilization;
        // Stored thermal bounds are matched to entries by value. No stored value, or no equal
        // entry, gives index -1. With the empty lists from the constructor, both indices come out
        // -1.
        ThermalUtilizationFilter.SelectedMinIndex = IndexOf(ThermalUtilizationFilter.MinValueEntries, thermal?.MinValue);
        ThermalUtilizationFilter.SelectedMaxIndex = IndexOf(ThermalUtilizationFilter.MaxValueEntries, thermal?.MaxValue);

        foreach (FilterPureText text in PureTextFilters)
        {
            // A missing criterion or a null text becomes the empty string, which
            // StoreProductFilterSettings then skips.
            text.TextValue = settings?.PureTextFilter?.Find(x => x.CriteriaId == text.FilterId)?.TextValue ?? string.Empty;
        }

        // This is raised even when no settings exist, so listeners refresh after every Initialize.
        FilterChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// There is nothing to undo: Initialize attaches no handlers and holds no resources.
    /// </summary>
    public void Deinitialize()
    {
    }

    /// <summary>Writes the current filters to the motor.</summary>
    public void StoreProductFilterSettings()
    {
        var selection = new List<SelectionFilterCriteria>();
        foreach (FilterEnumSelect select in SelectFilters)
        {
            // Selected entry ids are collected per filter. For example, two series entries
            // selected out of five give one criterion carrying those two ids.
            List<string> selected = select.FilterEntries.Where(x => x.IsSelected).Select(x => x.FilterEntryId).ToList();
            // An empty selection yields no criterion rather than one that matches nothing.
            if (selected.Count > 0)
            {
                selection.Add(new SelectionFilterCriteria(select.FilterId, selected));
            }
        }

        var ranges = new List<RangeFilterCriteria>();
        foreach (FilterRange range in RangeFilters)
        {
            // One bound is enough to store the range, and the other stays null. With both bounds
            // null, the range is left out.
            if (range.MinValue != null || range.MaxValue != null)
            {
                ranges.Add(new RangeFilterCriteria(range.FilterId, range.MinValue, range.MinValueUserUnitId, range.MaxValue, range.MaxValueUserUnitId));
            }
        }

        // EntryAt turns -1 or any out-of-range index into null, so an unselected side is stored as
        // null.
        SZDouble? thermalMin = EntryAt(ThermalUtilizationFilter.MinValueEntries, ThermalUtilizationFilter.SelectedMinIndex);
        SZDouble? thermalMax = EntryAt(ThermalUtilizationFilter.MaxValueEntries, ThermalUtilizationFilter.SelectedMaxIndex);
        if (thermalMin != null || thermalMax != null)
        {
            // The thermal bounds go into the same range list under the thermal filter's id, with
            // default unit ids.
            ranges.Add(new RangeFilterCriteria(ThermalUtilizationFilter.FilterId, thermalMin, default, thermalMax, default));
        }

        // Null or empty texts produce no criterion.
        var pureTexts = PureTextFilters.Where(x => !string.IsNullOrEmpty(x.TextValue))
            .Select(x => new PureTextFilterCriteria(x.FilterId, x.TextValue)).ToList();

        // With no motor nothing is written, but FilterChanged is still raised.
        Motor?.SetProductFilterSettings(selection, ranges, pureTexts);
        FilterChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Rebuilds the series entries from the series filter service, for the series picked in the axis portfolio.</summary>
    protected virtual void UpdateSeriesFilters()
    {
        // Axis must be set here. Only the series picked in the portfolio are sent to the service.
        IReadOnlyList<int> seriesIdsInPortfolio = Axis.GetPortfolioSettings().GetSelectedMotorSeriesFromPortfolioSelection();
        GetProductSeriesFilterResult result = _seriesFilterService.RequestSync(new GetProductSeriesFilterInput(seriesIdsInPortfolio));
        var entries = new List<FilterEntry>();
        // A null result or a null series list gives no entries. Each tuple's Item1 and Item2 go
        // straight into a FilterEntry, in the same argument order as the suitability entries' id
        // and flag.
        foreach (Tuple<string, bool> series in result?.SeriesIds4Motor ?? [])
        {
            entries.Add(new FilterEntry(series.Item1, series.Item2));
        }

        // The old filter object and its selections are dropped. Initialize restores the stored
        // selection right after this call.
        ProductSeriesFilter = new FilterEnumSelect(FilterCriteria.FilterID_ProductSeries, entries);
    }

    /// <summary>
    /// This is a linear search using the library's tolerance-based double comparison. It returns
    /// the first equal position, or -1 for a null value or no match. Example: entries 50, 80, 100
    /// with value 80 give 1.
    /// </summary>
    private static int IndexOf(IReadOnlyList<SZDouble> entries, SZDouble? value)
    {
        if (value == null)
        {
            return -1;
        }

        for (int i = 0; i < entries.Count; i++)
        {
            if (Siemens.Sizer.Significance.Compare.Double.IsEqual(entries[i], value))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Example: with three entries, index 2 gives the third entry, while -1 or 3 give null.
    /// </summary>
    private static SZDouble? EntryAt(IReadOnlyList<SZDouble> entries, int index) =>
        index >= 0 && index < entries.Count ? entries[index] : null;
}
