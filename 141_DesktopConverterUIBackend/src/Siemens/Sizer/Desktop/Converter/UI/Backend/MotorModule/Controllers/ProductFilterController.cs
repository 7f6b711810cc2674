/*
 * Holds the motor module product filters of an axis (load type, configuration and product series)
 * and moves their selections between the UI filter objects and the converter's stored filter
 * settings. UpdateCustomFilters reads the settings into the filters. The two fixed filters are
 * cleared and reloaded, while the series filter is rebuilt from the series filter service for the
 * series chosen in the portfolio. ExtendProductFilterSettings works the other way, turning each
 * filter into a selection criterion and appending it.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using System.Collections.Generic;
using System.Linq;
using IMotorModule = Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule.IMotorModule;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers
{
    public class ProductFilterController : BaseProductFilterController
    {
        private readonly IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> _seriesFilterService;
        //ProductSeries from MoMo isn't necessary at the moment
        private const int CombiMoMoSeriesId = 63900;
        
        public FilterEnumSelect LoadTypeFilter { get; set; }
        public FilterEnumSelect ConfigurationFilter { get; set; }
        public FilterEnumSelect ProductSeriesFilter { get; set; }
        
        public ProductFilterController(IChangeObserver changeObserver, IAxis axis, IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> seriesFilterService) : base(changeObserver, axis)
        {
            _seriesFilterService = seriesFilterService;

            // Both fixed filters start with every entry unselected; UpdateCustomFilters then
            // applies the stored selections.
            ConfigurationFilter =  new FilterEnumSelect("ID_Configuration", [
                    new FilterEntry(FilterCriteria.FilterEntry_MotorModule_Single, isSelected: false),
                    new FilterEntry(FilterCriteria.FilterEntry_MotorModule_Double ,isSelected: false),
                ] );
            // To be extended by new SCs if needed.
            LoadTypeFilter = new FilterEnumSelect("ID_LoadType", [
                    new FilterEntry(FilterCriteria.FilterEntry_LoadType_C, isSelected: false),
                    new FilterEntry(FilterCriteria.FilterEntry_LoadType_D, isSelected: false),
                    new FilterEntry(FilterCriteria.FilterEntry_LoadType_Normal, isSelected: false),
                ] );
            // Runs after both fixed filters exist, because UpdateCustomFilters dereferences them.
            UpdateCustomFilters();
        }

        /// <inheritdoc />
        protected override void UpdateCustomFilters()
        {
            var settings = Converter.GetProductFilterSettings();

            // SelectionFilter
            LoadTypeFilter.DeactivateAllFilterEntries();
            // The entries were cleared just before this, so a filter with no stored criterion of
            // its id ends up with nothing selected instead of keeping its previous selection.
            SelectionFilterCriteria loadTypeFromFilterSettings = settings.SelectionFilter.Find(x => x.CriteriaId == LoadTypeFilter.FilterId);
            
            if(loadTypeFromFilterSettings != null)
                FilterEnumSelect.SetFilterFromSelectionCriteria(LoadTypeFilter, loadTypeFromFilterSettings);
            
            ConfigurationFilter.DeactivateAllFilterEntries();
            SelectionFilterCriteria configurationFromFilterSettings = settings.SelectionFilter.Find(x => x.CriteriaId == ConfigurationFilter.FilterId);
            
            if (configurationFromFilterSettings != null)
                FilterEnumSelect.SetFilterFromSelectionCriteria(
                    ConfigurationFilter, configurationFromFilterSettings);


            // ToList builds a new list so Remove can drop the excluded series. Remove deletes only
            // the first occurrence and does nothing if the id is absent.
            var seriesIdsForGetProductSeriesFilter = Axis.GetPortfolioSettings().GetSelectedConverterSeriesIdsFromPortfolioSelection().ToList();
            seriesIdsForGetProductSeriesFilter.Remove(CombiMoMoSeriesId);
            var getProductSeriesFilterResult = _seriesFilterService.RequestSync(
                new GetProductSeriesFilterInput(seriesIdsForGetProductSeriesFilter));

            var filterEntries = new System.Collections.Generic.List<FilterEntry>();

            // Entries keep the order in which the service returns the series.
            foreach (var series in getProductSeriesFilterResult.SeriesIds4MotorModule)
            {
                filterEntries.Add(new FilterEntry(series.Item1, series.Item2));
            }

            
            // The series filter is replaced, not updated, on every call, and its stored selection
            // is looked up by the same literal id it is created with.
            ProductSeriesFilter = new FilterEnumSelect("ID_ProductSeries", filterEntries);

            SelectionFilterCriteria productSeriesFromFilterSettings = settings.SelectionFilter.Find(x => x.CriteriaId == "ID_ProductSeries");
            
            if (productSeriesFromFilterSettings != null)
                FilterEnumSelect.SetFilterFromSelectionCriteria(ProductSeriesFilter, productSeriesFromFilterSettings);
        }

        protected override void ExtendProductFilterSettings(IList<SelectionFilterCriteria> selectionFilterCriterias, IList<RangeFilterCriteria> rangeFilterCriterias)
        {
            // With a null criteria list nothing is added. Otherwise the three filters are appended
            // in the order load type, configuration, series, and each is skipped when the helper
            // returns no criterion.
            if (selectionFilterCriterias == null)
            {
                return;
            }

            var selectionFilter = ProductFilterControllerHelper.GetCriteriaFromFilter(LoadTypeFilter);
            if (selectionFilter != null)
            {
                selectionFilterCriterias.Add(selectionFilter);
            }

            selectionFilter = ProductFilterControllerHelper.GetCriteriaFromFilter(ConfigurationFilter);
            if (selectionFilter != null)
            {
                selectionFilterCriterias.Add(selectionFilter);
            }

            selectionFilter = ProductFilterControllerHelper.GetCriteriaFromFilter(ProductSeriesFilter);
            if (selectionFilter != null)
            {
                selectionFilterCriterias.Add(selectionFilter);
            }
        }
    }
}
