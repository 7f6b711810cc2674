/*
 * Three tests wire DRIVE-CLiQ configurator view models and the drive overview controller to fakes,
 * then check what gets built. Each fake answers a member call by its name and returns null for any
 * name it does not list. The accessory test checks the event order: the result list must already
 * be filled when ResultChanged fires. The cable selector test checks that a default length from
 * the cable provider reaches the view model through the constructor alone. The overview test
 * checks that a converter whose product series filter selects nothing still gets an empty tooltip
 * parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.DQ.UI.Backend.Controllers.ConnectionsConfigurator;
using Desktop.DQ.UI.Backend.EnumMappers;
using Desktop.DQ.UI.Backend.Helpers;
using Desktop.DQ.UI.Backend.Models;
using Desktop.DQ.UI.Frontend.ViewModels;
using Desktop.DQ.UI.Frontend.ViewModels.ConnectionsConfigurator;
using Desktop.DriveOverview.UI.Backend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Converter.DQ.Tests;

public class DriveCliqConfiguratorAndDriveOverviewTests
{
    [Fact]
    public void Accessory_result_listeners_see_the_new_accessory()
    {
        // The accessory service answers RequestAsync with one result holding a single order
        // number. That result is the only source of a product in this test.
        var accessories = Fake<ISS_GetDriveCliqAccessory>.Of((m, _) => m == "RequestAsync"
            ? Task.FromResult(new GetDriveCliqAccessoryResult([new DriveCliqConfiguratorResult("6SL30000000000AA0")]))
            : null);
        // The cable service answers with a null result, so it adds no product and any result
        // product must come from the accessory path.
        var cables = Fake<ISS_GetDriveCliqCableByConfig>.Of((m, _) => m == "RequestAsync"
            ? Task.FromResult<GetDriveCliqCableByConfigResult>(null)
            : null);
        // The SZDouble(5) and the null arguments are given as this case needs them. The product
        // factory is real, so results are turned into products by real code.
        var viewModel = new AdditionalArticleConfiguratorViewModel(cables, Fake<ISS_GetDriveCliqCableOptions>.Of(),
            accessories, Fake<ISS_GetDriveCliqAccessoryOptions>.Of(), Fake<ISizerGlobalization>.Of(),
            new DriveCliqResultProductFactory(null), null, new SZDouble(5), null);
        // Initialize runs before the listener subscribes, so seen only holds counts raised by the
        // article type change below.
        viewModel.Initialize();
        var seen = new List<int>();
        // The listener reads ResultProducts at the moment the event fires. A count of 1 therefore
        // proves the list is filled before listeners are told, not after.
        viewModel.ResultChanged += (_, _) => seen.Add(viewModel.ResultProducts.Count);

        // The selection is set as the UI text id that ConnectionTypeEnumMapper gives for
        // Accessories, not as the enum value itself.
        viewModel.SelectedArticleType = new ConnectionTypeEnumMapper().GetUITextIdFromEnum(DriveCliqArticleType.Accessories);

        // The popup's OK button reads the result list when told of the change.
        Assert.Equal(1, seen.Last());
    }

    [Fact]
    public void Cable_selector_with_ports_chosen_is_created_before_its_connector_lists()
    {
        // GetDefaultCableLength is the only provider member with an answer, and it returns 2.0.
        var cableProvider = Fake<ICableProvider>.Of((m, _) => m == "GetDefaultCableLength" ? 2.0 : null);
        // The empty collections and nulls leave the controller with only the database fake and the
        // cable provider to work with.
        var controller = new CablesSelectorController(Fake<IDBAdapterForDriveCliq>.Of(), null, cableProvider, [], [], null);

        // The true argument is the ports-chosen case. No Initialize call follows, so the length
        // must be set during construction.
        var viewModel = new CablesSelectorViewModel(Fake<ISizerGlobalization>.Of(), controller, true, null,
            new EndpointConfigurationData());

        Assert.Equal(2.0, viewModel.BasicCableInputLength);
    }

    [Fact]
    public void Drive_overview_builds_a_converter_whose_product_series_filter_selects_nothing()
    {
        // The product series criterion has an empty selection list, and the other two filter
        // groups are empty as well.
        var filter = new ProductFilterSettings([new SelectionFilterCriteria("ID_ProductSeries", [])], [], []);
        var converter = Fake<IFrequencyConverter>.Of((m, _) => m switch
        {
            "get_Id" => "fc",
            "GetProductFilterSettings" => filter,
            _ => null,
        });
        // A single-axis drive in group g1 with one motor. Its frequency converter is the fake
        // above.
        var axis = Fake<IAxis>.Of((m, _) => m switch
        {
            "get_Id" => "a1",
            "get_Name" => "Axis",
            "GetFullPathAndParentId" => (new[] { "g1", "Axis" }, "g1"),
            "GetLoadAdapter" => Fake<ILoadAdapter>.Of(),
            "GetLoadDistributionSettings" => Fake<ILoadDistributionSettings>.Of((n, _) => n == "GetNumberOfMotors" ? 1 : null),
            "GetPortfolioSettings" => Fake<IPortfolioSettings>.Of((n, _) => n switch
            {
                "GetAxisDriveType" => AxisDriveType.SingleAxis,
                "GetGearBoxForPortfolio" => new GearboxPortfolio(),
                _ => null,
            }),
            "GetFrequencyConverter" => converter,
            _ => null,
        });
        // GetAxis returns the same axis whatever id is asked for.
        var project = Fake<IProject>.Of((m, args) => m switch
        {
            "get_ProjectSettings" => Fake<IProjectSettings>.Of(),
            "GetAxes" => new[] { axis },
            "GetAxis" => axis,
            "GetMotionControllers" => new List<MotionControlInfo>(),
            "GetDCLinksInProject" => new List<Shared.DCLink.Infrastructure.Adapter.Interfaces.IDCLink>(),
            _ => null,
        });
        // The name resolver joins the member name and the first argument, so a call with "x"
        // returns the method name followed by ":x".
        var controller = new DriveOverviewController(Fake<ISizerModuleNameResolver>.Of((m, args) => m + ":" + args[0]),
            Fake<IMechanicalSystemsLoader>.Of(), project, Fake<IChangeObserver>.Of(), null, null, null, Fake<ISS_GetImageId>.Of());

        controller.Initialize();

        // Single() also requires exactly one axis in the built list.
        var converterModel = controller.Results.AxisList.Single().FrequencyConverterOrMoMo;
        Assert.Equal("fc", converterModel.DeviceId);
        // Even with an empty series selection, the tooltip parameter is an empty string rather
        // than null.
        Assert.Equal(string.Empty, converterModel.TooltipParameter);
    }
}
