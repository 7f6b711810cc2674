using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb.ViewModels;
using Xunit;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>The load group breaker page's 3RV selection (LoadGroupCbConfiguratorViewModel) on the test catalogue.</summary>
public class LoadGroupBreakerSelectionTests
{
    private const string Protector = "3RV2021-4AA20"; // 11-16 A, spring-type terminals, 690 V, 55 kA at 400 V

    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        [Protector] = ("3RV", new()
        {
            [Breaker3RV.RatedCurrent.Key] = "16", [Breaker3RV.OverloadCurrentMin.Key] = "11", [Breaker3RV.OverloadCurrentMax.Key] = "16",
            [Breaker3RV.Voltage.Key] = "690", [Breaker3RV.ShortCircuitBreakingCapacityIcuAt400V.Key] = "55", [Breaker3RV.TripClass.Key] = "CLASS 10",
            [Breaker3RV.ConnectionTypeMainCircuit.Key] = "Federzuganschluss", [Breaker3RV.AmbientTemperatureMax.Key] = "60",
            [Breaker3RV.Size.Key] = "S0", [Breaker3RV.Application.Key] = "für Motorschutz",
        }),
    };

    [Fact]
    public void The_load_group_pages_arguments_find_a_3rv_row()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        var loadGroup = host.Plugin.HybridStarterHelper.CreateLoadgroupGroup(infeed.Group, host.Graph);
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(loadGroup) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        var loadDevice = host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice);
        var motor = (ElectricalLoadIecModel)host.Plugin.Environments.Iec.GetElectricalLoads(loadDevice.GetGroup()).Single();
        motor.Current = ValueWithUnit.Create(12, Unit.Ampere);
        host.Plugin.LoadDataProviderIec.SaveElectricalLoad((IDevice)loadDevice, motor);
        // The page of the group's breaker as LoadGroupCbConfiguratorModule.OnShow builds it, through the constructor its public
        // one calls (the graph helper and command factory serve undo and saving only); then its Initialize's Update, which
        // reads the group and ends with the breaker's diagram: WindowsBase's Point, absent here.
        var breakerGroup = loadGroup.GetGroups().OfType<IReadOnlyExtensibleGroup>().Single(g => g.Type is LoadGroupCbConfigGroupType);
        var page = (LoadGroupCbConfiguratorViewModel)typeof(LoadGroupCbConfiguratorViewModel).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)
            .Single(c => c.IsPrivate).Invoke([host.Plugin.Services, breakerGroup, host.Plugin.CpdService, host.Plugin.CpdService.Statistics, host.Plugin.DisclaimerService, null, null, host.Plugin.HybridStarterHelper]);
        typeof(LoadGroupCbConfiguratorViewModel).GetField("m_LoadGroupCbDataIec", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(page, new LoadGroupCbDataIec
        {
            MainCircuitEnvironment = host.Plugin.Environments.Iec, InfeedHelper = host.Plugin.InfeedHelperIec, Infeed = host.Plugin.InfeedHelperIec.GetInfeedParent(breakerGroup),
        });
        T Call<T>(string name) => (T)typeof(LoadGroupCbConfiguratorViewModel).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(page, null);
        var diagram = Assert.Throws<TargetInvocationException>(() => Call<object>("Update"));
        Assert.StartsWith("WindowsBase", Assert.IsType<FileNotFoundException>(diagram.InnerException).FileName);

        // The Calculate button's breaker search: the group's 12 A (calculated) within the 11-16 A setting range, the infeed's
        // 50 kA within the 55 kA at 400 V.
        var found = Assert.Single(Call<IEnumerable<IDeviceFilterResult>>("Calculate3RvCircuitBreakerMlfbs"));

        Assert.Equal(12, page.RatedCurrentOfLoadGroupCb);
        Assert.Equal(Protector.Replace("-", ""), found.Mlfb);
        Assert.Null(page.FailureReason);
    }
}
