using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederIec.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.PmdDataLib.Common;
using Xunit;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The RCBO of a power-socket feeder, selected as the feeder page selects it (PowerSocketIecDeviceSelectionHelper), from a
/// 5SU row in 094's units (Icn in kA, fault current in mA) written into PmdData.db and the host's catalogue
/// (<see cref="DeviceSelectionTests" />).
/// </summary>
public class PowerSocketSelectionTests
{
    private const string Rcbo = "5SU1654-7KK16"; // B 16 A, 3P+N, type B, 30 mA, 400 V, Icn 10 kA

    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        [Rcbo] = ("5SU", new()
        {
            [Rcbo5SU.RatedCurrent.Key] = "16", [Rcbo5SU.RatedCurrentAt40C.Key] = "16", [Rcbo5SU.TrippingCharacteristic.Key] = "B",
            [Rcbo5SU.ResidualCurrentType.Key] = "B", [Rcbo5SU.TripFaultCurrent.Key] = "30", [Rcbo5SU.PoleDesign.Key] = "3P+N",
            [Rcbo5SU.VoltageAC.Key] = "400", [Rcbo5SU.ShortCircuitBreakingCapacityIcnEn60898.Key] = "10", [Rcbo5SU.AmbientTemperatureMax.Key] = "55",
        }),
    };

    [Fact]
    public void A_power_socket_feeder_finds_its_rcbo_of_the_page_choices_by_icn_in_ka_and_a_reason_above_it()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(new CreateLoadFeederGroupInfo(host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph,
            host.Store.Project, "test").Group) { ElectricalLoadType = CpdElectricalLoadType.PowerSocket }, host.Graph);
        var feeder = Assert.Single(host.Plugin.Environments.Iec.GetFeeders(host.Graph));
        var infeed = (InfeedIecSettings)host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single();
        // The page's choices (FeederIecPowerSocketConfigureViewModel): the RCBO, residual current type AC or B.
        Assert.Equal([ResidualCurrentTypeRcbo.AC, ResidualCurrentTypeRcbo.B], FeederIecPowerSocketConfigureViewModel.AvailableResidualTypeRcbo);
        feeder.PowerSocketConfig.ShortCircuitProtectionDeviceType = Assert.Single(FeederIecPowerSocketConfigureViewModel.AvailableProtectionTypes);
        feeder.PowerSocketConfig.ResidualCurrentType = ResidualCurrentTypeRcbo.B;
        // As the feeder page creates its selection helper; Ik max as the infeed page stores it (in kA).
        var helper = new PowerSocketIecDeviceSelectionHelper(host.Plugin.Services.Backend);
        IReadOnlyList<IDeviceFilterResult> Select(double kiloAmpere, out DeviceFilterLog log)
        {
            infeed.IkMax = kiloAmpere.As(Unit.KiloAmpere);
            return helper.SelectDevices(feeder, feeder.AssociatedLoad, infeed, out log);
        }

        var found = Select(6, out _);
        var none = Select(15, out var log);

        Assert.Equal(Rcbo.Replace("-", ""), Assert.Single(found).Mlfb);
        // The page's result list (StarterListEntryTextConverter's 5SU helper) reads the row's voltage and fault current.
        var entry = ResultList5SUHelper.Convert((Base5SUFilterResult)found[0], CultureInfo.InvariantCulture);
        Assert.Contains("U = 400 V", entry);
        Assert.Contains(" = 30 mA", entry);
        // 15 kA are beyond the RCBO's Icn of 10 kA: no RCBO, and the log says why, in kA.
        Assert.Empty(none);
        var reason = Assert.Single(log.FailureReasons.Reasons);
        Assert.Equal((ReasonNoResult.IkmaxNotSupportedByProductGroup, 15), (reason.ReasonNoResult, Assert.IsType<PmdValue>(reason.MessageInfo1).IntValue));
    }
}
