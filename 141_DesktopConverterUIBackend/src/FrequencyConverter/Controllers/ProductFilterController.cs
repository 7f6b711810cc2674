/*
 * Adds the frequency-converter product series filter on top of the base product filter controller.
 * UpdateCustomFilters rebuilds the series list from the series filter service, limited to the
 * series selected in the axis's portfolio. It then restores any earlier choice from the
 * converter's stored filter settings. ExtendProductFilterSettings turns the current filter back
 * into a selection criterion. Both sides find each other's data through the criterion ID
 * "ID_ProductSeries".
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class ProductFilterController : BaseProductFilterController
{
    private readonly IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>
        _seriesFilterService;

    public FilterEnumSelect ProductSeriesFilter { get; set; }


    public ProductFilterController(IChangeObserver changeObserver,
        IAxis axis,
        IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>
            seriesFilterService) : base(
        changeObserver, axis)
    {
        // Assigned before UpdateCustomFilters runs, because that method calls the service; the
        // filter is therefore ready as soon as the constructor returns.
        _seriesFilterService = seriesFilterService;
        UpdateCustomFilters();
    }

    protected override void UpdateCustomFilters()
    {
        ProductFilterSettings settings = ((IReadOnlyBaseConverter)Converter).GetProductFilterSettings();

        var availableSeriesIdsInPortfolio = Axis.GetPortfolioSettings()
            .GetSelectedConverterSeriesIdsFromPortfolioSelection();

        GetProductSeriesFilterResult result =
            _seriesFilterService.RequestSync(
                new GetProductSeriesFilterInput(availableSeriesIdsInPortfolio));

        var filterEntries = new List<FilterEntry>();
        // Each entry from the service becomes one filter entry with its series name and enabled
        // flag, in the service's order.
        foreach ((string series, bool enabled) in result.SeriesIds4FreqConv)
        {
            filterEntries.Add(new FilterEntry(series, enabled));
        }

        ProductSeriesFilter = new FilterEnumSelect("ID_ProductSeries", filterEntries);

        SelectionFilterCriteria? foundProductSeriesSelectionFilter =
            settings.SelectionFilter.Find(x =>
                x.CriteriaId == "ID_ProductSeries");

        // Without a stored criterion, the newly built filter keeps its default selection.
        if (foundProductSeriesSelectionFilter is not null)
        {
            FilterEnumSelect.SetFilterFromSelectionCriteria(ProductSeriesFilter,
                foundProductSeriesSelectionFilter);
        }
    }

    protected override void ExtendProductFilterSettings(IList<SelectionFilterCriteria> selectionFilterCriterias,
        IList<RangeFilterCriteria> rangeFilterCriterias)
    {
        SelectionFilterCriteria? productSeriesSelectionFilter =
            ProductFilterControllerHelper.GetCriteriaFromFilter(ProductSeriesFilter);

        // Nothing is added when the helper returns no criterion for the filter.
        if (productSeriesSelectionFilter is not null)
        {
            selectionFilterCriterias.Add(productSeriesSelectionFilter);
        }
    }
}
