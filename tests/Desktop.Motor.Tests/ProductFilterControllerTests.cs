/*
 * Builds a product-filter controller through ProductFilterControllerFactory for an axis whose
 * motor, portfolio and series-filter service answer from handlers keyed by member name. The
 * motor's getter and setter share the local stored settings, so what Initialize reads and what
 * StoreProductFilterSettings writes meet in one variable. That variable then goes to
 * FilterApplicator4Find to check the article-number search. Initialize must run before the filters
 * are edited, and each of the two calls raises FilterChanged once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Motor.Tests;

/// <summary>
/// The motor list filter as the plug-in joins it (181's factory, as 190 registers it): the series offered come from the
/// series filter service for the portfolio's series, the filters the user sets are stored on the motor, and the motor
/// search (FilterApplicator4Find) reads them back from there.
/// </summary>
public class ProductFilterControllerTests
{
    [Fact]
    public void ProductFilter_OffersThePortfolioSeries_AndStoresTheChosenFiltersOnTheMotor_ForTheMotorSearch()
    {
        // Starts with only the product-series filter set, on 1FK7; the setter below replaces this
        // variable, so later assertions see what the controller wrote.
        ProductFilterSettings stored = new([new SelectionFilterCriteria(FilterCriteria.FilterID_ProductSeries, ["1FK7"])], [], []);
        IReadOnlyList<int> askedSeries = null;
        var motor = Fake<IMotor>.Of((name, args) =>
        {
            if (name == "GetProductFilterSettings") return stored;
            // The setter casts its three arguments to List types, so the controller passing any
            // other collection type would throw here.
            if (name == "SetProductFilterSettings")
                stored = new ProductFilterSettings((List<SelectionFilterCriteria>)args[0], (List<RangeFilterCriteria>)args[1], (List<PureTextFilterCriteria>)args[2]);
            return null;
        });
        var portfolio = Fake<IPortfolioSettings>.Of((name, _) => name == "GetSelectedMotorSeriesFromPortfolioSelection" ? new List<int> { 7, 9 } : null);
        var axis = Fake<IAxis>.Of((name, _) => name switch { "GetMotor" => motor, "GetPortfolioSettings" => portfolio, _ => null });
        var seriesService = Fake<IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>>.Of((name, args) =>
        {
            if (name != "RequestSync") return null;
            // Records the series ids the controller asked for, checked against the portfolio's 7
            // and 9 after Initialize.
            askedSeries = ((GetProductSeriesFilterInput)args[0]).AllowedMotorSeriesIDs;
            return new GetProductSeriesFilterResult([Tuple.Create("1FK7", false), Tuple.Create("1FT7", false)]);
        });

        var controller = new ProductFilterControllerFactory(Fake<IChangeObserver>.Of(), seriesService).Create(axis);
        int changes = 0;
        controller.FilterChanged += (_, _) => changes++;
        controller.Initialize();

        Assert.Equal([7, 9], askedSeries);
        Assert.Equal(["1FK7", "1FT7"], controller.ProductSeriesFilter.FilterEntries.Select(x => x.FilterEntryId));
        // The service flags both entries false, yet 1FK7 comes out selected: the selection is
        // taken from the stored settings, not from those flags.
        Assert.Equal([true, false], controller.ProductSeriesFilter.FilterEntries.Select(x => x.IsSelected));
        Assert.Equal(1, changes);

        controller.SuitabilityFilter.FilterEntries[0].IsSelected = true;
        controller.MotorArticleNumberFilter.TextValue = "1fk7-063";
        controller.StoreProductFilterSettings();

        Assert.Equal(2, changes);
        // Three active filters: the kept series choice, the suitability entry and the
        // article-number text.
        Assert.Equal(3, stored.GetActiveFilterCount());
        var search = new FilterApplicator4Find(stored);
        // The typed text is lower case with a hyphen and still matches 1FK7063-5AF71, while
        // 1FK7083 fails on its digits.
        Assert.True(search.IsFilterFulfilled_ArticleNumber("1FK7063-5AF71"));
        Assert.False(search.IsFilterFulfilled_ArticleNumber("1FK7083-5AF71"));
        Assert.Equal([BaseTypeSuitabilityFilters.Suitables], stored.Suitability);
        Assert.Equal(["1FK7"], stored.SelectionFilter.Find(x => x.CriteriaId == FilterCriteria.FilterID_ProductSeries).SelectedValues);
    }
}
