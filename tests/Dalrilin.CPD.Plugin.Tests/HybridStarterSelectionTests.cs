using System.Collections.Generic;
using System.Linq;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Xunit;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>The direct-on-line page's hybrid-starter selection (the plug-in's HybridStarterHelper) on the test catalogue.</summary>
public class HybridStarterSelectionTests
{
    private const string Starter = "3RK1308-0AD00-0CP0"; // ET200SP direct starter, 2.8-9 A, 48-500 V, up to 60 °C

    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        [Starter] = ("3RK", new()
        {
            [StarterET200SP.OverloadCurrentMin.Key] = "2.8", [StarterET200SP.OverloadCurrentMax.Key] = "9", [StarterET200SP.RatedCurrentAt40C.Key] = "9",
            [StarterET200SP.MaximumStartingAmpacity.Key] = "72", [StarterET200SP.ShortCircuitBreakingCapacityIcuAt400V.Key] = "55",
            [StarterET200SP.ShortCircuitBreakingCapacityIcuAt500V.Key] = "55", [StarterET200SP.ProductDesignation.Key] = "Direktstarter",
            [StarterET200SP.VoltageMin.Key] = "48", [StarterET200SP.VoltageMax.Key] = "500", [StarterET200SP.AmbientTemperatureMax.Key] = "60",
        }),
    };

    [Fact]
    public void A_hybrid_motor_feeder_finds_its_starter_and_none_where_the_panel_is_too_hot()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var feeder = CableDimensioningTests.NewMotorFeeder(host);
        var infeed = host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single();
        // As the direct-on-line page selects with hybrid switching (FeederIecMotorDirectOnlineConfigureViewModel.QueryHybridStarterFilter).
        feeder.SwitchingTechnology = FeederSwitchingTechnology.Hybrid;

        var starter = Assert.Single(host.Plugin.HybridStarterHelper.SelectDevices(feeder, infeed, out _));

        // 400 V and 50 kA of the host's infeed: the 400 V breaking capacity in kA, the starter's maximum voltage.
        Assert.Equal(Starter.Replace("-", ""), starter.Mlfb.ToString().Replace("-", ""));
        Assert.Equal(55, starter.BreakingCapacity);
        Assert.Equal(500, starter.Voltage);
        Assert.Equal(9, starter.RatedCurrent);
        // A 65 °C panel is beyond the starter family's 60 °C (horizontal, up to 2000 m).
        feeder.AirTemperatureInsideCabinet = ValueWithUnit.Create(65, Unit.DegreeCentiGrade);
        Assert.Empty(host.Plugin.HybridStarterHelper.SelectDevices(feeder, infeed, out var log));
        Assert.Equal(ReasonNoResult.TemperatureNotSupportedByProductGroup, Assert.Single(log.FailureReasons.Reasons).ReasonNoResult);
    }
}
