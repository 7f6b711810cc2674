// Missing from the first commit: the product filter of the line module's base-type list (suitability, power, product
// series), written from 142's LineModuleFilterViewModel.
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers;

/// <summary>
/// Holds the filters the line module of a DC link is searched with. They are read from the line module's stored
/// product filter settings and written back to it; the series offered are those whose construction the motor
/// modules on the DC link allow.
/// </summary>
public class ProductFilterController : IController
{
    /// <summary>
    /// Builds three filters for searching a line module (a suitability selection, a power range and
    /// a product-series selection) from the line module's stored product filter settings, and turns
    /// them back into settings that can be stored on it. UpdateFilters runs from the constructor
    /// and again from Initialize. It rebuilds the two selection filters as new objects but refills
    /// the one PowerFilter instance in place. The series offered come from a synchronous request to
    /// the series filter service, given the line-module constructions that the motor modules on the
    /// DC link support. Initialize compares the offered series before and after rebuilding, so
    /// FilterChanged listeners learn whether a series selection must be cleared.
    /// </summary>
    private readonly ILineModule _lineModule;
    private readonly IDCLink _dcLink;
    private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;
    private readonly ISS_GetProductSeriesFilter _seriesFilterService;
    /// <summary>
    /// Ids of the series offered by the last UpdateFilters, in the order the service returned them;
    /// Initialize compares against this list. UpdateFilters always assigns a list, so this is not
    /// null once the constructor has run.
    /// </summary>
    private List<string> _offeredSeries;

    public ProductFilterController(IChangeObserver changeObserver, ILineModule lineModule, IDCLink dcLink,
        IDCLinkForLineModuleFactory dcLinkForLineModuleFactory, ISS_GetProductSeriesFilter seriesFilterService)
    {
        _lineModule = lineModule;
        _dcLink = dcLink;
        _dcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
        _seriesFilterService = seriesFilterService;
        // Filling the filters here means the properties hold the stored settings before the first
        // Initialize, and it sets _offeredSeries so the first Initialize can detect a change.
        UpdateFilters();
    }

    /// <summary>
    /// Raised when the filters were read again or stored; with <see cref="ProductSeriesFilterClearNeededEventArgs"/>
    /// when the series offered changed.
    /// </summary>
    public event EventHandler FilterChanged;

    /// <summary>
    /// UpdateFilters replaces this with a new object every time, so a holder of an earlier instance
    /// sees no later changes and should read it again after FilterChanged.
    /// </summary>
    public FilterEnumSelect SuitabilityFilter { get; private set; }

    /// <summary>
    /// One instance for the controller's lifetime: UpdateFilters overwrites its bounds and units
    /// rather than replacing it.
    /// </summary>
    public FilterRange PowerFilter { get; } = new(FilterCriteria.FilterID_RatedPower, UnitGroupId.Power);

    /// <summary>
    /// Replaced on each UpdateFilters in the same way as SuitabilityFilter; its entries are the
    /// series offered at that moment.
    /// </summary>
    public FilterEnumSelect ProductSeriesFilter { get; private set; }

    public void Initialize()
    {
        List<string> before = _offeredSeries;
        UpdateFilters();
        // The comparison checks order as well as content. Series A, B before and B, A after counts
        // as a change, and so does A, B before and only A after. Equal lists raise FilterChanged
        // with empty event args.
        bool seriesChanged = before != null && !before.SequenceEqual(_offeredSeries);
        FilterChanged?.Invoke(this, seriesChanged ? new ProductSeriesFilterClearNeededEventArgs() : EventArgs.Empty);
    }

    public void Deinitialize()
    {
    }

    public ProductFilterSettings GetActualProductFilterSettings()
    {
        // Both selection filters go through the helper, and any null it returns is dropped, so the
        // list holds zero, one or two criteria.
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

        // This filter has no text criteria, so an empty list is passed rather than null.
        return new ProductFilterSettings(selection, ranges, new List<PureTextFilterCriteria>());
    }

    /// <summary>Writes the current filters to the line module.</summary>
    public void StoreProductFilterSettings()
    {
        ProductFilterSettings settings = GetActualProductFilterSettings();
        // With no line module nothing is written, but FilterChanged below is still raised.
        _lineModule?.SetProductFilterSettings(settings.SelectionFilter, settings.RangeFilter);
        FilterChanged?.Invoke(this, EventArgs.Empty);
    }

    private IReadOnlyList<TypeOfConstruction> GetSupportedConstructions()
    {
        // Without a DC link or factory no construction is known, and an empty list is returned
        // without calling ConstructionHelper.
        if (_dcLink == null || _dcLinkForLineModuleFactory == null)
        {
            return [];
        }

        // A null result from the factory is treated like a DC link with no motor-module
        // constructions: an empty array goes to the helper.
        TypeOfConstruction[] motorModuleConstructions =
            _dcLinkForLineModuleFactory.GetDclinkDataForLineModule(_dcLink.Id)?.GetMotorModuleConstructions() ?? [];
        return ConstructionHelper.GetSupportedLineModuleConstructions(motorModuleConstructions);
    }

    private void UpdateFilters()
    {
        ProductFilterSettings settings = _lineModule?.GetProductFilterSettings();

        // Both entries start unselected, and the stored suitability criterion, if there is one,
        // then sets the selection.
        SuitabilityFilter = new FilterEnumSelect(FilterCriteria.FilterID_Suitability,
        [
            new FilterEntry(FilterCriteria.FilterEntry_SuitablesOnly, false),
            new FilterEntry(FilterCriteria.FilterEntry_NonSuitablesOnly, false),
        ]);
        // Find gives null when no criterion with this id is stored, and the null-conditionals give
        // null for missing settings or a missing selection list; the filter is then handed that
        // null.
        FilterEnumSelect.SetFilterFromSelectionCriteria(SuitabilityFilter,
            settings?.SelectionFilter?.Find(x => x.CriteriaId == FilterCriteria.FilterID_Suitability));

        // A null service gives a null result, which leaves both the series entries and the offered
        // ids empty.
        GetProductSeriesFilterResult result = _seriesFilterService?.RequestSync(new GetProductSeriesFilterInput(GetSupportedConstructions()));
        // Only the first value of each pair is kept; it is the value each filter entry is created
        // with in the next statement.
        _offeredSeries = (result?.SeriesIds4LineModule ?? []).Select(x => x.Item1).ToList();
        ProductSeriesFilter = new FilterEnumSelect(FilterCriteria.FilterID_ProductSeries,
            (result?.SeriesIds4LineModule ?? []).Select(x => new FilterEntry(x.Item1, x.Item2)).ToList());
        FilterEnumSelect.SetFilterFromSelectionCriteria(ProductSeriesFilter,
            settings?.SelectionFilter?.Find(x => x.CriteriaId == FilterCriteria.FilterID_ProductSeries));

        // Only the first stored range criterion with the power filter's id is used.
        RangeFilterCriteria power = settings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == PowerFilter.FilterId);
        // When nothing is stored, both bounds become null and both unit ids their default, which
        // clears earlier values on the shared instance.
        PowerFilter.MinValue = power?.MinValue;
        PowerFilter.MinValueUserUnitId = power?.MinValueUserUnitId ?? default;
        PowerFilter.MaxValue = power?.MaxValue;
        PowerFilter.MaxValueUserUnitId = power?.MaxValueUserUnitId ?? default;
    }
}
