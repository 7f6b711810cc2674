using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Xunit;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>The main switch page's 3LD selection and the UL main switch's conductor ampacity, on the test catalogue.</summary>
public class MainSwitchSelectionTests
{
    private const string Iec3LD = "3LD2504-0TK51"; // 63 A, 3 poles, door-coupling rotary switch, black handle
    private const string Ul3LD = "3LD5210-0TK53";  // UL main switch behind a 6 A upstream fuse

    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        [Iec3LD] = ("3LD", new()
        {
            [Switch3LD.NumberOfPoles.Key] = "3", [Switch3LD.TypeOfSwitch.Key] = "Bodenbefestigung mit Türkupplung", [Switch3LD.ColorOfOperator.Key] = "schwarz",
            [Switch3LD.ShortTimeWithstandCurrent.Key] = "50000", [Switch3LD.ControlSupplyCurrent.Key] = "2000", [Switch3LD.MountingOfHandle.Key] = "4-Loch Befestigung der Handhabe",
            [Switch3LD.Application.Key] = "Hauptschalter", [Switch3LD.MountingType.Key] = "Einbaugerät Festeinbautechnik", [Switch3LD.SuitableAsMainswitch.Key] = "true",
            [Switch3LD.VoltageAC.Key] = "690", [Switch3LD.AmbientTemperatureMax.Key] = "55", [Switch3LD.RatedCurrent.Key] = "63", [Switch3LD.RatedCurrentAC23At400V.Key] = "63",
        }),
        [Ul3LD] = ("3LD", new() { [Switch3LD.RatedCurrentOfUpstreamFuseUl.Key] = "6" }),
    };

    [Fact]
    public void The_iec_main_switch_page_finds_its_3ld_and_none_above_its_rated_current()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var group = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test").Group;
        var infeed = host.Plugin.InfeedHelperIec.GetInfeedFromInfeedGroup(group);
        // As the main switch page fills the 3LD filter (MainSwitchConfiguratorViewModel.Calculate3LdMainSwitchMlfbs) from the
        // infeed (400 V, 50 kA) and the main switch's defaults (3 poles, door-coupling switch, black handle).
        MainSwitch3LDFilterInputArgs Args(double ratedCurrent) => new()
        {
            Voltage = new IecNetVoltage(infeed.InfeedSettings.ElectricalNet.NominalVoltage.Minimum.AsInt()), RatedCurrent = ratedCurrent,
            Ikmax3Pole = infeed.InfeedSettings.IkMax.AsUnit(Unit.KiloAmpere).AsDouble() * 1000, Poles = Poles.Three, Standard = NetStandard.IEC,
            TemperatureInsidePanel = host.Plugin.Environments.Iec.GetDefaultOrHighestTemperatureForInfeed(infeed),
            Color = infeed.MainSwitch.OperatorColor3LD, SwitchType = infeed.MainSwitch.SwitchType3LD,
        };
        var filter = new IecMainSwitch3LDFilter { Services = host.Plugin.Services.Backend };

        var found = Assert.Single(filter.SelectDevice(Args(40), System.Globalization.CultureInfo.InvariantCulture, out _));

        Assert.Equal(Iec3LD.Replace("-", ""), found.Mlfb.Replace("-", ""));
        Assert.Equal(63, found.RatedCurrent);
        // 100 A is above the only switch's 63 A (and within the family's 224 A): none, for its rated current.
        Assert.Empty(filter.SelectDevice(Args(100), System.Globalization.CultureInfo.InvariantCulture, out var log));
        Assert.Equal(ReasonNoResult.RatedCurrentNotSupported, Assert.Single(log.FailureReasons.Reasons).ReasonNoResult);
    }

    [Fact]
    public void The_iec_main_switch_page_offers_no_3ld_rated_below_a_current_just_above_its_step()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var infeed = host.Plugin.InfeedHelperIec.GetInfeedFromInfeedGroup(
            host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test").Group);
        var args = new MainSwitch3LDFilterInputArgs
        {
            Voltage = new IecNetVoltage(400), RatedCurrent = 63.4, Ikmax3Pole = 50000, Poles = Poles.Three, Standard = NetStandard.IEC,
            TemperatureInsidePanel = host.Plugin.Environments.Iec.GetDefaultOrHighestTemperatureForInfeed(infeed),
            Color = infeed.MainSwitch.OperatorColor3LD, SwitchType = infeed.MainSwitch.SwitchType3LD,
        };

        // 63.4 A of the feeders is above the only switch's 63 A: none, for its rated current.
        Assert.Empty(new IecMainSwitch3LDFilter { Services = host.Plugin.Services.Backend }
            .SelectDevice(args, System.Globalization.CultureInfo.InvariantCulture, out var log));
        Assert.Equal(ReasonNoResult.RatedCurrentNotSupported, Assert.Single(log.FailureReasons.Reasons).ReasonNoResult);
    }

    [Fact]
    public void The_ul_main_switch_sizes_its_conductors_from_the_breakers_of_two_ul_feeders()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var group = host.Plugin.InfeedHelperUl.CreateNewInfeed(host.Graph, host.Store.Project, "test").Group;
        // Equipped as the UL feeder page equips them (CableDimensioningTests): the master table's 4 A breaker and contactor.
        var selection = new UlBaseDOlFilter(host.Plugin.Services.Backend).SelectBestFeeder(new UlDeviceSelectorInputArgs
        {
            UlMainCircuitVoltage = UlMainCircuitVoltage.AC480, Power = 2, CurrentFlc = 3.4, CurrentFla = 3.4, ServiceFactor = 1.15,
            UlConstructionType = UlConstructionType.F, StartType = StartType.Direct, OverloadProtection = CpdOverloadProtection.InMCB,
            CoordinationType = CpdCoordinationType.CoordType1, ShortCircuitCurrentRating = 65, ConnectionType = ConnectionType.ScrewTerminal,
            ControlCircuitVoltageType = ControlSupplyVoltageType.DC, ControlCircuitVoltage = 24, Frequency = 60, TemperatureInsidePanel = 40,
        }, out _, out _).Single();
        for (var i = 0; i < 2; i++)
        {
            host.Plugin.LoadFeederUlGroupCreator.CreateNewLoadFeeder(
                new CreateLoadFeederGroupInfo(group) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        }

        foreach (var loadDevice in host.Graph.GetDevices().Where(new AllStandards().IsElectricalLoadDevice).ToList())
        {
            // A motor of 3 A on the load page.
            var load = (ElectricalLoadUlModel)host.Plugin.Environments.Ul.GetElectricalLoads(loadDevice.GetGroup()).Single();
            load.CurrentFlc = load.CurrentFla = ValueWithUnit.Create(3, Unit.Ampere);
            host.Plugin.LoadDataProviderUl.SaveElectricalLoad((IDevice)loadDevice, load);
        }

        foreach (var feeder in host.Plugin.Environments.Ul.GetFeeders(host.Graph).ToList())
        {
            host.Plugin.FeederDevicesCreatorUl.CreateDevices(feeder, host.Plugin.Environments.Ul.GetInfeeds(feeder.LoadFeederGroup).Single(), selection, host.Graph);
        }

        // The main switch page's choice of a 3LD5 switch (MainSwitchConfiguratorViewModel), as the single-line diagram reads it.
        var infeed = host.Plugin.InfeedHelperUl.GetInfeedFromInfeedGroup(group);
        infeed.MainSwitch.SelectedMainSwitchDeviceProperties = new MainSwitchDeviceProperties { OrderNumber = Ul3LD };

        // UL 508A 32.3.1a: one feeder's 4 A breaker and the other's 3 A motor (above 125 % of 3 A + 3 A and the 6 A fuse).
        Assert.Equal(7, host.Plugin.DataProvider.GetConductorMinimumAmpacityUl(infeed), 6);
    }
}
