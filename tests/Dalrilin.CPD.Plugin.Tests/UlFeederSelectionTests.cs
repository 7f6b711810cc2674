using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Dalrilin.CPD.Designer.Tests;
using Moq;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using Siemens.Dalrilin.CPD.Product.Objects.FeederUl.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.PmdDataLib.Common;
using Xunit;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>The UL feeder selection (UlBaseDOlFilter) of a construction type A feeder and the UL feeder page's at the infeed's short-circuit current.</summary>
public class UlFeederSelectionTests
{
    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        // A fuse combination (J fuses of 10 A, the 3RT contactor, the 3RU relay set to 2.8-4 A) for the 2 hp motor at 480 V; a
        // type A feeder (its basic starter) is looked up among these and holds their standard rating of 5 kA.
        ["ULA001"] = ("Export_UL", new()
        {
            [MasterTableUl.MasterTableUl_UlMainCircuitVoltage.Key] = "480V", [MasterTableUl.MasterTableUl_Voltage.Key] = "480",
            [MasterTableUl.MasterTableUl_Power.Key] = "2", [MasterTableUl.MasterTableUl_CurrentFlc.Key] = "3.4", [MasterTableUl.MasterTableUl_CurrentFla.Key] = "3.4",
            [MasterTableUl.MasterTableUl_ConstructionType.Key] = "C", [MasterTableUl.MasterTableUl_CoordinationType.Key] = "1",
            [MasterTableUl.MasterTableUl_ShortCircuitRating.Key] = "100", [MasterTableUl.MasterTableUl_StandardShortCircuitRating.Key] = "5",
            [MasterTableUl.MasterTableUl_OverloadLowerCurrentOLR.Key] = "2.8", [MasterTableUl.MasterTableUl_OverloadUpperCurrentOLR.Key] = "4",
            [MasterTableUl.MasterTableUl_FuseJRatedCurrent.Key] = "10", [MasterTableUl.MasterTableUl_CircuitBreakerRegex.Key] = "",
            [MasterTableUl.MasterTableUl_ContactorRegex.Key] = "^3RT2015-1BB4.$", [MasterTableUl.MasterTableUl_OverloadRelayRegex.Key] = "^3RU2116-1EB0$",
        }),
        // The 3RV breaker and 3RT contactor of that motor as a construction type E feeder, 65 kA.
        ["ULE001"] = ("Export_UL", new()
        {
            [MasterTableUl.MasterTableUl_UlMainCircuitVoltage.Key] = "480V", [MasterTableUl.MasterTableUl_Voltage.Key] = "480",
            [MasterTableUl.MasterTableUl_Power.Key] = "2", [MasterTableUl.MasterTableUl_CurrentFlc.Key] = "3.4", [MasterTableUl.MasterTableUl_CurrentFla.Key] = "3.4",
            [MasterTableUl.MasterTableUl_ConstructionType.Key] = "E", [MasterTableUl.MasterTableUl_CoordinationType.Key] = "1",
            [MasterTableUl.MasterTableUl_ShortCircuitRating.Key] = "65", [MasterTableUl.MasterTableUl_StandardShortCircuitRating.Key] = "65",
            [MasterTableUl.MasterTableUl_OverloadLowerCurrentMCB.Key] = "2.8", [MasterTableUl.MasterTableUl_OverloadUpperCurrentMCB.Key] = "4",
            [MasterTableUl.MasterTableUl_CircuitBreakerRegex.Key] = "^3RV2021-4EA10$", [MasterTableUl.MasterTableUl_ContactorRegex.Key] = "^3RT2015-1BB4.$",
            [MasterTableUl.MasterTableUl_OverloadRelayRegex.Key] = "",
        }),
    };

    [Fact]
    public void A_type_A_feeder_gets_the_contactor_and_relay_of_its_fuse_combination_up_to_the_standard_rating()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        UlDeviceSelectorInputArgs Motor(int kA) => new()
        {
            UlMainCircuitVoltage = UlMainCircuitVoltage.AC480, Power = 2, CurrentFlc = 3.4, CurrentFla = 3.4, ServiceFactor = 1.15,
            UlConstructionType = UlConstructionType.A, StartType = StartType.Direct, OverloadProtection = CpdOverloadProtection.ThermalOverloadRelay,
            CoordinationType = CpdCoordinationType.CoordType1, ShortCircuitCurrentRating = kA, ConnectionType = ConnectionType.ScrewTerminal,
            ControlCircuitVoltageType = ControlSupplyVoltageType.DC, ControlCircuitVoltage = 24, Frequency = 60, TemperatureInsidePanel = 40,
        };
        // As the UL feeder page creates it (FeederUlContainerViewModel).
        var filter = new UlBaseDOlFilter(host.Plugin.Services.Backend);

        var feeder = Assert.Single(filter.SelectBestFeeder(Motor(5), out _, out _));

        Assert.Equal(DeviceSelectionTests.Contactor, feeder.SwitchingMlfb.ArticleMlfb);
        Assert.Equal(DeviceSelectionTests.OverloadRelay, feeder.OverloadProtectionMlfb.ArticleMlfb);
        var row = Assert.IsType<UlMasterTableElement>(feeder.Feeder);
        Assert.Equal((480, 480, 10.0), (row.MainCircuitVoltage, row.FuseVoltage, row.FuseRatedCurrent));
        // 10 kA is beyond the basic starter's standard rating: the log names that column, with the current.
        Assert.Empty(filter.SelectBestFeeder(Motor(10), out var log, out _));
        var reason = Assert.Single(log.FailureReasons.Reasons);
        Assert.Equal(PmdName.MasterTableUl_StandardShortCircuitRating, reason.MessageInfo1);
        Assert.Equal(10, Assert.IsType<PmdValue>(reason.MessageInfo2).IntValue);
    }

    [Fact]
    public void The_ul_feeder_page_finds_the_row_at_the_infeeds_65_kA_stores_its_rating_and_selects_it_when_reopened()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var infeed = host.Plugin.InfeedHelperUl.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederUlGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        var feeder = Assert.Single(host.Plugin.Environments.Ul.GetFeeders(host.Graph));
        var load = (ElectricalLoadUlModel)host.Plugin.Environments.Ul.GetElectricalLoads(feeder.LoadFeederGroup).Single();
        load.Power = ValueWithUnit.Create(2, Unit.HorsePower);
        load.CurrentFlc = load.CurrentFla = ValueWithUnit.Create(3.4, Unit.Ampere);
        // As the load page sets it (DirectOnlineLoadUlConfigViewModel); a reopened feeder page lists rows of a valid load only.
        load.EfficiencyFactor = UlConstants.GetDefaultEfficiency(2, UlMainCircuitVoltage.AC480);
        host.Plugin.LoadDataProviderUl.SaveElectricalLoad((IDevice)host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice), load);
        // The shell's commands (its PluginCommand needs its ServiceLocator) run on the graph.
        var commands = new Mock<IPluginCommandFactory>();
        commands.Setup(c => c.CreateDelegateCommand(It.IsAny<Action<IGraph, object>>(), It.IsAny<string>()))
            .Returns((Action<IGraph, object> action, string _) => new DelegateCommand(() => action(host.Graph, null)));
        // The page as FeederUlConfigureModule.OnShow builds it (its container); it reads its feeder.
        FeederUlConfigureViewModel Open() => (FeederUlConfigureViewModel)new FeederUlContainerViewModel(new FeederViewModelArgs
        {
            Cyravex = { ControlDeviceGroup = feeder.ControlDevicesGroup, Services = host.Plugin.Services },
            Cpd = { Common = { Service = host.Plugin.CpdService, Assistant = host.Plugin.CpdService.Assistant,
                    Statistics = host.Plugin.CpdService.Statistics, PluginCommandFactory = commands.Object },
                Ul = { FeederDevicesCreator = host.Plugin.FeederDevicesCreatorUl, MainCircuitEnvironment = host.Plugin.Environments.Ul } },
        }).ActiveConfigurator;
        var page = Open();
        // Type E, then Calculate (the button's CalculateResult then draws SingleLineDiagramUlViewModel: WindowsBase's Point).
        page.SelectedConstructionType = UlConstructionType.E;
        typeof(FeederUlConfigureViewModel).GetMethod("Calculate", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(page, null);

        // The infeed's 65 kA (the host's default) against the row's SCCR in kA; the feeder then holds the row's 65 kA.
        Assert.Equal(DeviceSelectionTests.Breaker, Assert.Single(page.CalculationAndResultsViewModel.AvailableStarters).ShortCircuitProtectionMlfb.ArticleMlfb);
        Assert.Equal(65, page.FeederUl.LoadFeederShortCircuitCurrentRating.GetDouble(Unit.KiloAmpere));
        // Reopened, the page selects that row: its comparer matches the saved initial configuration's rating to the row's.
        Assert.Equal(DeviceSelectionTests.Breaker, Open().CalculationAndResultsViewModel.SelectedStarter?.ShortCircuitProtectionMlfb.ArticleMlfb);
    }

    [Fact]
    public void Switching_the_ul_feeders_control_supply_between_ac_and_dc_gives_120_v_ac_and_24_v_dc()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var infeed = host.Plugin.InfeedHelperUl.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederUlGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        var feeder = Assert.Single(host.Plugin.Environments.Ul.GetFeeders(host.Graph));
        var page = (FeederUlConfigureViewModel)new FeederUlContainerViewModel(new FeederViewModelArgs
        {
            Cyravex = { ControlDeviceGroup = feeder.ControlDevicesGroup, Services = host.Plugin.Services },
            Cpd = { Common = { Service = host.Plugin.CpdService, Assistant = host.Plugin.CpdService.Assistant,
                    Statistics = host.Plugin.CpdService.Statistics, PluginCommandFactory = Mock.Of<IPluginCommandFactory>() },
                Ul = { FeederDevicesCreator = host.Plugin.FeederDevicesCreatorUl, MainCircuitEnvironment = host.Plugin.Environments.Ul } },
        }).ActiveConfigurator;

        page.SelectedTypeControlSupplyVoltage = VoltageType.Ac;
        Assert.Equal(120, page.SelectedControlSupplyVoltage);
        page.SelectedTypeControlSupplyVoltage = VoltageType.Dc;
        Assert.Equal(24, page.SelectedControlSupplyVoltage);
    }
}
