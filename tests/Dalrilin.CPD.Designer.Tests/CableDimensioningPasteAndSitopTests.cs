/*
 * Checks CPD designer code driven by Fake proxies. Cable dimensioning of a fused, user-defined
 * feeder with no short-circuit protection device yields the status NotCalculated. Pasting a copy
 * or cut state that names no load feeder onto an infeed must not throw. The power supply options
 * for a station whose rack is empty must all carry an article.
 */
using System;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Xunit;

namespace Dalrilin.CPD.Designer.Tests;

public class CableDimensioningPasteAndSitopTests
{
    [Fact]
    public void Unsupported_protected_feeder_without_associated_load_gets_a_status()
    {
        // Only get_IsUserDefinedLoad answers true; every other member returns its default.
        var load = Fake<IElectricalLoadIec>.Of((name, _) => name == "get_IsUserDefinedLoad" ? true : null);
        var config = new CpdFeederUserDefinedConfigModel { ShortCircuitProtectionDeviceType = ShortCircuitProtectionDeviceType.None };
        // A fused feeder whose user-defined config has no short-circuit protection device.
        var feeder = Fake<IFeederIec>.Of((name, _) => name switch
        {
            "get_ProtectionType" => ProtectionType.Fused,
            "get_UserDefinedConfig" => config,
            _ => null
        });
        var helper = new CableDimensioningHelperIec(Fake<ICpdDataProvider>.Of(), Fake<ICableDimensioningSettings>.Of(),
            Fake<ILoadIecValidator>.Of(), Fake<ICpdFeatureService>.Of());

        // The boolean result is ignored; only the status in the results is checked.
        helper.TryCalculate(load, feeder, Fake<IInfeedIec>.Of(), out var results);

        Assert.Equal(CalculationStatus.NotCalculated, results.InsideCalculationStatus);
    }

    [Theory]
    [InlineData("copied")]
    [InlineData("cut")]
    public void Paste_onto_infeed_of_state_without_load_feeder_does_not_crash(string flag)
    {
        var listener = new LoadFeederIecMovedInProjectTreeListener(Fake<ICpdMainCircuitEnvironments>.Of(), Fake<ICpdStatistics>.Of(),
            Fake<IInfeedIecHelper>.Of(), Fake<IHybridStarterHelper>.Of(), Fake<ICpdAssistant>.Of());
        // A real infeed group type built with null arguments, so checks on the group's Type see an
        // infeed.
        var infeedType = new InfeedIecExtensibleGroupType(null, null);
        var infeedGroup = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Type" => infeedType,
            "get_Id" => "infeed",
            _ => null
        });
        var target = Fake<IProjectTreeGroup>.Of((name, _) => name == "get_Group" ? infeedGroup : null);
        // Copy or cut with no load feeder selected writes the short three-field state.
        var state = listener.OnCopy([]) is string copied && flag == "copied" ? copied : (string)listener.OnCut([]);

        // The test has no assertion: it passes if pasting does not throw.
        listener.OnPasted(Fake<IGraph>.Of(), [], target, [state]);
    }

    [Fact]
    public void Power_supply_station_without_power_module_offers_no_option_without_article()
    {
        var (graph, store) = InMemoryGraph.Create();
        // A station whose rack has nothing plugged in slot 0.
        GraphNode.AddRack(store.Project.CreateDevice(SitopHelpers.PowerSupplyDeviceTypeId, "PS"), 2);

        // Every option offered must have a non-null Article.
        Assert.All(SitopGetHelpers.GetAvailableSitops(graph), option => Assert.NotNull(option.Article));
    }
}
