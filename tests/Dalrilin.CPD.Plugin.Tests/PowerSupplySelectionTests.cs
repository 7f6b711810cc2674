using System.Collections.Generic;
using System.Linq;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Xunit;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>The power-supply feeder page's protection selection (PowerSupplyIecDeviceSelectionHelper) on the test catalogue.</summary>
public class PowerSupplySelectionTests
{
    private const string PowerSupply = "6EP1333-9ZZ00"; // one-pole SITOP, 100-240 V, 1.2 A at 230 V, up to 60 °C

    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        [PowerSupply] = ("SITOP", new()
        {
            [Sitop.NumberOfPoles.Key] = "1", [Sitop.VoltageACMin0.Key] = "100", [Sitop.VoltageACMax0.Key] = "240",
            [Sitop.RatedCurrent230V.Key] = "1.2", [Sitop.AmbientTemperatureMax.Key] = "60", [Sitop.PowerSupplyType.Key] = "PSU100S",
        }),
        // The SITOP's row of the protection table (the same article, written without dashes): per mains configuration.
        ["6EP13339ZZ00"] = ("CpdPowerSupply", new()
        {
            [CpdPowerSupply.SitopProtDevIec_1.Key] = "5SY4106-7KK11", [CpdPowerSupply.SitopProtDevIec1Ph230V.Key] = "3RV2411-1FA10",
        }),
        ["3RV2411-1FA10"] = ("3RV", new()
        {
            [Breaker3RV.Voltage.Key] = "690", [Breaker3RV.RatedCurrent.Key] = "1.6", [Breaker3RV.ShortCircuitBreakingCapacityIcuAt400V.Key] = "100",
            [Breaker3RV.ConnectionTypeMainCircuit.Key] = "Schraubanschluss", [Breaker3RV.AmbientTemperatureMax.Key] = "60",
            [Breaker3RV.Application.Key] = "für Transformatorschutz",
        }),
        ["5SY4106-7KK11"] = ("5SY", new()
        {
            [Breaker5SY.VoltageOnePhaseAC.Key] = "230", [Breaker5SY.VoltageMultiPhaseAC.Key] = "400", [Breaker5SY.RatedCurrentAt35C.Key] = "6",
            [Breaker5SY.ShortCircuitBreakingCapacityIcuIec60947.Key] = "15", [Breaker5SY.AmbientTemperatureMax.Key] = "60",
        }),
    };

    [Theory]
    [InlineData(ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23, "3RV24111FA10")]
    [InlineData(ShortCircuitProtectionDeviceType.Fuse_gG, "5SY41067KK11")]
    public void A_power_supply_feeder_finds_its_protection_and_none_where_the_panel_is_too_hot(ShortCircuitProtectionDeviceType type, string mlfb)
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        var article = host.Store.Project.CreateDevice("SitopCompact", "PS1").CreateArticle(PowerSupply);
        // As the add-feeder dialog creates the feeder of a chosen power supply (InfeedIecHelper.CreatePowerSupplyLoadFeeders), and the
        // load page stores the SITOP's phase connection (SitopConfigurationViewModel.SelectedPhaseConnection).
        var feeder = SitopHelpers.CreateIecFeederForPowerSupplyArticle(article, infeed.Group, "test", host.Plugin.InfeedHelperIec, host.Graph,
            host.Plugin.Environments.Iec, host.Plugin.Services).Feeder;
        feeder.AssociatedLoad.Pole = Poles.TWO_OF_THREE;
        // As the page stores the protection type and terminals, and the infeed page Ik max (in kA).
        feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType = type;
        feeder.ConnectionType = ConnectionType.ScrewTerminal;
        var settings = (InfeedIecSettings)host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single();
        settings.IkMax = 10.As(Unit.KiloAmpere);
        var helper = new PowerSupplyIecDeviceSelectionHelper(host.Plugin.Services.Backend);

        Assert.Equal(mlfb, Assert.Single(helper.SelectDevices(feeder, feeder.AssociatedLoad, settings, out _)).Mlfb);
        // A 65 °C panel is beyond the SITOP's 60 °C.
        feeder.AirTemperatureInsideCabinet = ValueWithUnit.Create(65, Unit.DegreeCentiGrade);
        Assert.Empty(helper.SelectDevices(feeder, feeder.AssociatedLoad, settings, out var log));
        Assert.Equal(ReasonNoResult.TemperatureNotSupportedByProductGroup, Assert.Single(log.FailureReasons.Reasons).ReasonNoResult);
    }
}
