using System.Collections.Generic;
using System.Linq;
using Cyravex.Shared.Units;
using Moq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Xunit;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The 3VA protection of a converter feeder (a motor behind a SINAMICS drive defined by hand on the load page), selected as
/// the feeder page selects it (SinamicsIecDeviceSelectionHelper), from the drive's row of the SINAMICS assignment table and
/// the 3VA that the row names, both written into PmdData.db and the host's catalogue (<see cref="DeviceSelectionTests" />).
/// </summary>
public class ConverterFeederSelectionTests
{
    private const string Drive = "6SL3210-1KE11-8";         // 0.75 kW, three-phase, 380-480 V
    private const string OnePhaseDrive = "6SL3210-1KB11-0"; // 0.75 kW, one-phase, 200-240 V
    private const string Protector = "3VA1116-3EE32-0AA0";  // 16 A, 3 poles, 415 V, 36 kA, up to 70 °C

    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        // The table's entry of the drive: 2.3 A on the line side behind the 16 A 3VA, 65 kA at 400 V.
        ["SINAMICSENTRY1"] = ("SinamicsProtDev", new()
        {
            [SinamicsProtDev.SinamicsVfdMlfb.Key] = Drive, [SinamicsProtDev.SinamicsNorm.Key] = "IEC", [SinamicsProtDev.SinamicsCountPhase.Key] = "3",
            [SinamicsProtDev.VoltageMin.Key] = "380", [SinamicsProtDev.VoltageMax.Key] = "480", [SinamicsProtDev.SinamicsRatedPower.Key] = "750",
            [SinamicsProtDev.InputCurrentThreePhase.Key] = "2.3", [SinamicsProtDev.SinamicsProtDevMlfb.Key] = "3VA1116-3EE32",
            [SinamicsProtDev.ShortCircuitBreakingCapacityIcuAt400V.Key] = "65000",
        }),
        // The one-phase drive's entry: 8 A behind the same 3VA, but only 10 kA (in A, as the table holds it) at 400 V (its net voltage).
        ["SINAMICSENTRY1PH"] = ("SinamicsProtDev", new()
        {
            [SinamicsProtDev.SinamicsVfdMlfb.Key] = OnePhaseDrive, [SinamicsProtDev.SinamicsNorm.Key] = "IEC", [SinamicsProtDev.SinamicsCountPhase.Key] = "1",
            [SinamicsProtDev.VoltageMin.Key] = "200", [SinamicsProtDev.VoltageMax.Key] = "240", [SinamicsProtDev.SinamicsRatedPower.Key] = "750",
            [SinamicsProtDev.InputCurrentOnePhase.Key] = "8", [SinamicsProtDev.SinamicsProtDevMlfb.Key] = "3VA1116-3EE32",
            [SinamicsProtDev.ShortCircuitBreakingCapacityIcuAt400V.Key] = "10000",
        }),
        [Protector] = ("3VA1", new()
        {
            [Breaker3VA.RatedCurrent.Key] = "16", [Breaker3VA.NumberOfPoles.Key] = "3", [Breaker3VA.VoltageAC.Key] = "415",
            [Breaker3VA.ShortCircuitBreakingCapacityIcuAt415V.Key] = "36", [Breaker3VA.AmbientTemperatureMax.Key] = "70",
        }),
    };

    [Fact]
    public void A_converter_feeder_gets_the_3va_of_its_drives_table_row_and_a_reason_where_the_panel_is_too_hot()
    {
        var (feeder, infeed, load, helper, entry) = NewConverterFeeder(Drive, Poles.Three);

        var found = helper.SelectDevices(feeder, load, infeed, out _);
        feeder.AirTemperatureInsideCabinet = 75.As(Unit.DegreeCentiGrade);
        var none = helper.SelectDevices(feeder, load, infeed, out var log);

        Assert.Equal(0.75, entry.Entries.Single().Power);
        Assert.Equal(Protector.Replace("-", ""), Assert.Single(found.FirstDeviceResults).Mlfb);
        // The 3VA has no rating for a 75 °C panel: no protection, and the log says why.
        Assert.Empty(none.FirstDeviceResults);
        var reason = Assert.Single(log.FailureReasons.Reasons);
        Assert.Equal((ReasonNoResult.TemperatureNotSupportedByProductGroup, (object)75), (reason.ReasonNoResult, reason.MessageInfo1));
    }

    [Fact]
    public void A_one_phase_drive_gets_no_protection_where_its_table_rows_icc_is_below_the_ik_max_the_infeed_page_stores_in_ka()
    {
        var (feeder, infeed, load, helper, _) = NewConverterFeeder(OnePhaseDrive, Poles.One);
        // As the infeed page stores Ik max (InfeedIecSettingsViewModel.Save): 50 kA, beyond the row's 10000 A.
        infeed.IkMax = 50.As(Unit.KiloAmpere);

        var none = helper.SelectDevices(feeder, load, infeed, out var log);

        Assert.Empty(none.FirstDeviceResults);
        Assert.Equal(ReasonNoResult.InvalidProtectionDeviceForSinamics, Assert.Single(log.FailureReasons.Reasons).ReasonNoResult);
    }

    private static (IFeederIec, InfeedIecSettings, ElectricalLoadIecModel, SinamicsIecDeviceSelectionHelper, GroupedSinamicsTableEntry) NewConverterFeeder(string drive, Poles pole)
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var environments = host.Plugin.Environments;
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(new CreateLoadFeederGroupInfo(host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph,
            host.Store.Project, "test").Group) { ElectricalLoadType = CpdElectricalLoadType.MotorSinamicsControlled }, host.Graph);
        var feeder = Assert.Single(environments.Iec.GetFeeders(host.Graph));
        var infeed = (InfeedIecSettings)environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single();
        var load = (ElectricalLoadIecModel)environments.Iec.GetElectricalLoads(feeder.LoadFeederGroup).Single();
        load.Pole = pole;
        // As the load page takes the drive's table entry (DriveSelectionViewModelBase) and the feeder page stores its protection choice.
        var entry = new SinamicsWildcardSelectionHelper(host.Plugin.Services.Backend.CultureProvider).GetTableEntries(drive, infeed).Single();
        load.SinamicsLoad.SinamicsType = entry.Wildcard;
        load.Current = entry.Entries.Single().DeratedCurrent.As(Unit.Ampere);
        feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType = ShortCircuitProtectionDeviceType.MotorStarterProtector_3VA;
        // The drive defined by hand on the load page, which the host's graph links to the load (the tests' graph holds no links).
        var drives = new Mock<ISinamicsLoadHelper>();
        drives.Setup(d => d.GetConnectedFrequencyConverter(load.Device)).Returns(() => new ManuallyDefinedVfd(load, infeed, feeder));
        return (feeder, infeed, load, new SinamicsIecDeviceSelectionHelper(host.Plugin.Services.Backend, drives.Object), entry);
    }
}
