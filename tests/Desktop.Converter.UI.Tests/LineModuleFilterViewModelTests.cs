/*
 * Builds the line module filter view model on a real product series service backed by a database
 * fake. It then checks which constructions the service asks for, which series it lists and ticks,
 * and what is written back when the filters are cleared. The DC link data is found by id through
 * the factory fake. The line module fake returns the stored settings and captures the written
 * ones.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Frontend.LineModule.ViewModels;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Desktop.Converter.UI.Tests;

/// <summary>
/// The line module's filter (142) shows what its product filter controller (141) reads: the series that the line-module
/// series service (229) finds for the constructions of the motor modules on the DC link, with the line module's stored
/// selection ticked; clearing the filters stores them back on the line module.
/// </summary>
public class LineModuleFilterViewModelTests
{
    /// <summary>
    /// Logging for the service: GetLogger returns a fake logger, and other members return null.
    /// </summary>
    private static readonly ISizerLogging Logging = Fake<ISizerLogging>.Of((m, _) => m == "GetLogger" ? Fake<ISizerLogger>.Of() : null);

    [Fact]
    public void Filter_offers_the_series_of_the_dc_links_constructions_and_stores_cleared_filters()
    {
        // Series in the database by construction; booksize motor modules allow booksize line modules only.
        var series = new Dictionary<TypeOfConstruction, string[]>
        {
            [TypeOfConstruction.Booksize] = ["SLM Booksize", "ALM Booksize"],
            [TypeOfConstruction.Chassis] = ["ALM Chassis"],
        };
        // Captures the construction list the service passes to the database.
        IReadOnlyList<TypeOfConstruction> asked = null;
        var db = Fake<IDBAdapterForLineModules>.Of((m, args) =>
        {
            if (m != "GetDistinctLineModuleSeriesInformation") return null;
            asked = (IReadOnlyList<TypeOfConstruction>)args[0];
            // Returns each asked construction's series, each with the value list [1]; a
            // construction with no entry adds nothing. Asking for [Booksize] gives SLM Booksize,
            // then ALM Booksize.
            return asked.SelectMany(c => series.GetValueOrDefault(c, [])).Select(s => new SeriesInformation(s, [1])).ToList();
        });
        var service = new SS_GetProductSeriesFilter(new ServiceInfrastructure(null, Logging), db);

        // The DC link reports two motor modules, both booksize.
        IDclinkDataForLineModule dcLinkData = Fake<IDclinkDataForLineModule>.Of((m, _) =>
            m == "GetMotorModuleConstructions" ? new[] { TypeOfConstruction.Booksize, TypeOfConstruction.Booksize } : null);
        // Only id dc-1 gets DC link data; any other id gets null.
        var dcLinkFactory = Fake<IDCLinkForLineModuleFactory>.Of((m, args) =>
            m == "GetDclinkDataForLineModule" && (string)args[0] == "dc-1" ? dcLinkData : null);
        IDCLink dcLink = Fake<IDCLink>.Of((m, _) => m == "get_Id" ? "dc-1" : null);

        // ALM Booksize is stored as the line module's selected series.
        var stored = new ProductFilterSettings(
            [new SelectionFilterCriteria(FilterCriteria.FilterID_ProductSeries, ["ALM Booksize"])], [], []);
        List<SelectionFilterCriteria> written = null;
        // SetProductFilterSettings records its first argument as a list of criteria.
        ILineModule lineModule = Fake<ILineModule>.Of((m, args) =>
        {
            if (m == "GetProductFilterSettings") return stored;
            if (m == "SetProductFilterSettings") written = (List<SelectionFilterCriteria>)args[0];
            return null;
        });

        var viewModel = new LineModuleFilterViewModel(Fake<IChangeObserver>.Of(), lineModule, dcLink, dcLinkFactory, service);
        viewModel.Initialize();

        // The two Booksize entries reach the database as one, so the constructions are reduced to
        // distinct values before the query.
        Assert.Equal([TypeOfConstruction.Booksize], asked);
        // The series are listed alphabetically, ALM before SLM, though the database returned SLM
        // first. Chassis was never asked for, so ALM Chassis is absent.
        Assert.Equal(["ALM Booksize", "SLM Booksize"], viewModel.ProductSeriesFilterVM.FilterEntries.Select(e => e.NameId));
        // Only the stored ALM Booksize is ticked.
        Assert.Equal([true, false], viewModel.ProductSeriesFilterVM.FilterEntries.Select(e => e.IsSelected));

        viewModel.DeleteAllProductFiltersAndSetToAdapter();

        Assert.NotNull(written);
        // The product series criterion, if it is written at all, carries no selected values.
        Assert.DoesNotContain(written, c => c.CriteriaId == FilterCriteria.FilterID_ProductSeries && c.SelectedValues.Any());
        viewModel.Deinitialize();
    }
}
