/*
 * Lets a user narrow the full IEC fuse list through a set of filters, pick one fuse, and reports
 * that fuse with a fuse count through the FuseSelected event. Every narrowing filter is registered
 * in one shared set, and FilteredFuses keeps only fuses that all of them match, ordered by
 * FuseSorter. The filters and the sorter are handed Refresh as a callback. SetFilters blocks
 * Refresh while it restores saved or feeder-derived values, then refreshes once. GetAllFilters
 * writes the string form that SetFilters parses back.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseBase.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels;

public class FuseBaseUnitConfigViewModel : ViewModelBase, IFuseConfigurator
{
    /// <summary>
    /// Snapshot materialized once with ToList, so filtering and Mlfb lookups reuse the same list;
    /// null when the constructor gets no selector.
    /// </summary>
    private readonly IEnumerable<IecFusesTableElement> m_AllFuses;


    private IecFusesTableElement? m_SelectedFuse;

    public IecFusesTableElement? SelectedFuse
    {
        get => m_SelectedFuse;
        set
        {
            // SetAndNotify reports whether the value changed, so reassigning the same fuse raises
            // nothing, and clearing the selection never raises FuseSelected.
            if (SetAndNotify(ref m_SelectedFuse, value))
            {
                if (value != null && !m_DisableFuseSelectedEvent)
                {
                    FuseSelected?.Invoke(this, new ElementSelectedEventArgs<(IecFusesTableElement Fuse, int Count)>((value, FuseCountFilter.SelectedValue)));
                }
            }
        }
    }

    public IEnumerable<IecFusesTableElement> FilteredFuses
    {
        // Re-filters and re-sorts the whole list on every read, so the result always reflects the
        // current filter values without any cached copy.
        get => m_AllFuses.Where(fuse => m_FilterList.All(filter => filter.Matches(fuse))).OrderBy(f => f, FuseSorter);
    }

    public FuseDisplaySorter FuseSorter { get; set; }

    public FilterViewModel<int?, IecFusesTableElement> CurrentFilter { get; }
    public FilterViewModel<FuseOperatingClass?, IecFusesTableElement> OperatingClassFilter { get; }
    public FilterViewModel<int?, IecFusesTableElement> VoltageFilter { get; }
    public FilterViewModel<string, IecFusesTableElement> SizeFilter { get; }
    public FuseSearchFilter SearchFilter { get; }
    public FuseCountPseudoFilter FuseCountFilter { get; }
    public FilterViewModel<FuseIndicatorDesign?, IecFusesTableElement> IndicatorFilter { get; }
    public FilterViewModel<FuseMountingType?, IecFusesTableElement> MountingTypeFilter { get; }

    /// <summary>
    /// Additional Filter for showing fuses with certain mlfb start
    /// </summary>
    private string? m_ExpectedFuseType;

    public int SelectedFuseCount
    {
        get => FuseCountFilter.SelectedValue;
        set => FuseCountFilter.SelectedValue = value;
    }

    public FuseBaseUnitConfigViewModel(IIecFuseSelector? iecFuseSelector)
    {
        m_AllFuses = iecFuseSelector?.GetAllFuses().ToList();
        FuseSorter = new FuseDisplaySorter(Refresh);

        CurrentFilter = AddFilter((IecFusesTableElement e) => (int?)e.RatedCurrent);
        OperatingClassFilter = AddFilter((IecFusesTableElement e) => (FuseOperatingClass?)e.OperatingClass);
        // FilterByVoltage replaces the match for this filter, keeping fuses whose supply voltage
        // is at or above the chosen value.
        VoltageFilter = AddFilter((IecFusesTableElement e) => (int?)e.SupplyVoltage, FilterByVoltage);
        IndicatorFilter = AddFilter((IecFusesTableElement e) => (FuseIndicatorDesign?)e.IdentificationIndicator);
        MountingTypeFilter = AddFilter((IecFusesTableElement e) => (FuseMountingType?)e.MountingType);
        // FuseSizeComparer is passed as the comparer for the size strings.
        SizeFilter = AddFilter((IecFusesTableElement e) => e.Size, null, new FuseSizeComparer());

        SearchFilter = AddFilter(new FuseSearchFilter(Refresh));
        // The same-type filter is kept only in m_FilterList and narrows results by the
        // m_ExpectedFuseType prefix.
        AddFilter(FilterBySameType);

        // The count pseudo-filter is never added to m_FilterList, so it removes no fuses; a count
        // change only goes to OnFuseCountChanged.
        FuseCountFilter = new FuseCountPseudoFilter(OnFuseCountChanged);
    }

    private readonly HashSet<IFilter<IecFusesTableElement>> m_FilterList = [];
    /// <summary>
    /// Keys must match those read in SetFilters; numbers use the invariant culture and enums their
    /// names, so both parse back there, and an unset filter is stored as null.
    /// </summary>
    public IReadOnlyDictionary<string, string?> GetAllFilters() => new Dictionary<string, string?>
    {
        ["Current"] = CurrentFilter.SelectedValue?.ToString(CultureInfo.InvariantCulture),
        ["OperatingClass"] = OperatingClassFilter.SelectedValue?.ToString(),
        ["Voltage"] = VoltageFilter.SelectedValue?.ToString(CultureInfo.InvariantCulture),
        ["Indicator"] = IndicatorFilter.SelectedValue?.ToString(),
        ["Mounting"] = MountingTypeFilter.SelectedValue?.ToString(),
        ["Size"] = SizeFilter.SelectedValue
    };

    public void SelectFuseFromArticle(IReadOnlyArticle? article)
    {
        m_DisableFuseSelectedEvent = true;
        // Clearing first makes the next assignment a change even when the article names the fuse
        // already selected, so the property notification fires again.
        SelectedFuse = null;
        SelectedFuse = m_AllFuses.FirstOrDefault(x => x.Mlfb == article?.Mlfb);
        // The count falls back to 3 when the article or its count is null.
        FuseCountFilter.SelectedValue = article?.Count ?? 3;
        // The suppression flag covers both assignments and the count change, so the event fires at
        // most once, after all values are in place.
        m_DisableFuseSelectedEvent = false;
        if (SelectedFuse != null)
        {
            FuseSelected?.Invoke(this, new ElementSelectedEventArgs<(IecFusesTableElement Fuse, int Count)>((SelectedFuse, FuseCountFilter.SelectedValue)));
        }
    }

    public void OnFuseRemoved()
    {
        // Assigning null raises no FuseSelected event.
        SelectedFuse = null;
    }

    private bool m_DisableFuseSelectedEvent;
    private bool m_DisableRefresh;
    public event EventHandler<ElementSelectedEventArgs<(IecFusesTableElement Fuse, int Count)>>? FuseSelected;

    public override void Refresh()
    {
        // While SetFilters sets several filters this skips each refresh, leaving a single refresh
        // at the end.
        if (!m_DisableRefresh)
        {
            base.Refresh();
        }
    }

    /// <summary>
    /// Restores the filter choices saved with the device; without saved choices the filters start from the feeder's fuse
    /// current and operating class. The view refreshes once, after all of them are set.
    /// </summary>
    public void SetFilters(IReadOnlyDictionary<string, string> savedFilters, ICpdFeeder feeder, string initialMlfb, string[]? savedMlfbResults = null)
    {
        m_DisableRefresh = true;
        if (savedFilters != null)
        {
            // A missing key leaves that filter unchanged. A value that fails to parse clears the
            // filter to null, and the enum parse here is case-sensitive.
            SetFilterFromSaved("Current", savedFilters, v => CurrentFilter.SelectedValue = int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var current) ? current : null);
            SetFilterFromSaved("OperatingClass", savedFilters, v => OperatingClassFilter.SelectedValue = Enum.TryParse(v, out FuseOperatingClass operatingClass) ? operatingClass : null);
            SetFilterFromSaved("Voltage", savedFilters, v => VoltageFilter.SelectedValue = int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var voltage) ? voltage : null);
            SetFilterFromSaved("Indicator", savedFilters, v => IndicatorFilter.SelectedValue = Enum.TryParse(v, out FuseIndicatorDesign indicator) ? indicator : null);
            SetFilterFromSaved("Mounting", savedFilters, v => MountingTypeFilter.SelectedValue = Enum.TryParse(v, out FuseMountingType mounting) ? mounting : null);
            SetFilterFromSaved("Size", savedFilters, v => SizeFilter.SelectedValue = v);
        }
        else
        {
            // A feeder current of 0 counts as no value and clears the filter.
            CurrentFilter.SelectedValue = GetFuseCurrent(feeder) is int current and not 0 ? current : null;
            OperatingClassFilter.SelectedValue = GetOperatingClass(feeder);
        }

        m_DisableRefresh = false;
        Refresh();
    }

    private bool FilterBySameType(IecFusesTableElement? fuse)
    {
        if (!string.IsNullOrEmpty(m_ExpectedFuseType))
        {
            // Case-insensitive prefix test on Mlfb; a fuse without an Mlfb is excluded whenever an
            // expected type is set.
            return fuse?.Mlfb?.StartsWith(m_ExpectedFuseType, StringComparison.OrdinalIgnoreCase) ?? false;
        }
        return true;
    }

    private bool FilterByVoltage(IecFusesTableElement? fuse, int? voltage)
    {
        if (fuse == null)
        {
            return false;
        }

        // Lifted comparison: with a chosen voltage of 400, a 500 V fuse passes and a 230 V fuse
        // fails; a null voltage makes the result false.
        return fuse.SupplyVoltage >= voltage;
    }

    private void OnFuseCountChanged(int count)
    {
        // A new count is reported only for an existing selection and not while
        // SelectFuseFromArticle is applying an article.
        if (SelectedFuse != null && !m_DisableFuseSelectedEvent)
        {
            FuseSelected?.Invoke(this, new ElementSelectedEventArgs<(IecFusesTableElement Fuse, int Count)>((SelectedFuse, count)));
        }
    }

    private int GetFuseCurrent(ICpdFeeder? feeder)
    {
        // A missing or zero feeder current falls back to the selected fuse's rated current, then
        // to 0. For example, a feeder without FuseCurrent and a selected 25 A fuse give 25.
        return (int)(feeder?.FuseDevice?.FuseCurrent?.GetInt(Cyravex.Shared.Units.Unit.Ampere) ?? 0)
            is int result and not 0
            ? result
            : SelectedFuse?.RatedCurrent ?? 0;
    }

    private FuseOperatingClass? GetOperatingClass(ICpdFeeder? feeder)
    {
        // The feeder's class string is parsed case-insensitively. If that fails, the selected
        // fuse's class is used, else null.
        if (feeder != null && Enum.TryParse(feeder.FuseDevice?.FuseOperatingClass, true, out FuseOperatingClass operatingClass))
        {
            return operatingClass;
        }
        return SelectedFuse?.OperatingClass is { } ? SelectedFuse.OperatingClass : null;
    }

    /*
     * Common things for handling filters.
     */

    private FilterViewModel<T, IecFusesTableElement> AddFilter<T>(Func<IecFusesTableElement, T> selector, Func<IecFusesTableElement, T, bool>? filterFunc = null, IComparer<T>? comparer = null)
    {
        // Each typed filter gets the full list, the shared filter set and Refresh, and is
        // registered so FilteredFuses applies it.
        var filter = new FilterViewModel<T, IecFusesTableElement>(selector, m_AllFuses, m_FilterList, Refresh, filterFunc, comparer);
        m_FilterList.Add(filter);
        return filter;
    }

    private void AddFilter(Func<IecFusesTableElement, bool>? filterFunc = null)
    {
        // Wraps a plain predicate; the filter is not returned, so it cannot be changed later.
        var filter = DelegateFilter.Create(filterFunc);
        m_FilterList.Add(filter);
    }

    private TFilter AddFilter<TFilter>(TFilter filter) where TFilter : IFilter<IecFusesTableElement>
    {
        // Registers a filter built by the caller and returns it with its own type, so SearchFilter
        // keeps its concrete type.
        m_FilterList.Add(filter);
        return filter;
    }

    private static void SetFilterFromSaved(string name, IReadOnlyDictionary<string, string?> savedValues, Action<string> filterParser)
    {
        // A key that is absent does nothing. A stored null still reaches the parser: the numeric
        // and enum parsers then yield null, and Size is set to null.
        if (savedValues.TryGetValue(name, out var value))
        {
            filterParser(value!);
        }
    }
}
