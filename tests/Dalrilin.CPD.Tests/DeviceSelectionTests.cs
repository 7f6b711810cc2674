using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.PmdDataLib.Database;
using Xunit;
using Fuse = Siemens.Dalrilin.PmdDataLib.Common.Pmds.Fuse3NA;
using Breaker = Siemens.Dalrilin.PmdDataLib.Common.Pmds.Breaker3RV;
using Breaker3VA = Siemens.Dalrilin.PmdDataLib.Common.Pmds.Breaker3VA;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Dalrilin.CPD.Tests;

/// <summary>
/// The device selection (090) reads the PMD rows that PmdDataTests writes into PmdData.db, behind the same switch of
/// the database integrity check.
/// </summary>
public class DeviceSelectionTests
{
    /// <summary>
    /// Writes the fuse table that the IEC fuse selector queries, with the library's own column keys.
    /// </summary>
    internal static void WriteDeviceTables(PmdDatabaseRelational db)
    {
        var columns = new[]
        {
            Fuse.RatedCurrent.Key, Fuse.OperatingClass.Key, Fuse.VoltageAC.Key, Fuse.AmbientTemperatureMin.Key, Fuse.AmbientTemperatureMax.Key,
            Fuse.Size.Key, Fuse.IndicatorDesign.Key, Fuse.MountingType.Key, Fuse.LetThroughEnergyCurveFileName.Key,
            Fuse.LetThroughCurrentCurveFileName.Key, Fuse.TrippingCurveLowerToleranceCurveFileName.Key, Fuse.TrippingCurveUpperToleranceCurveFileName.Key,
        };
        db.CreateTable(DatabaseHelper.TableNameDict["3NA"], columns,
            ["INTEGER", "TEXT", "INTEGER", "INTEGER", "INTEGER", "TEXT", "TEXT", "TEXT", "TEXT", "TEXT", "TEXT", "TEXT"]);
        PmdSqlEntryModel Row(string mlfb, string current, string operatingClass, string size, string letThroughEnergyFile) => new()
        {
            Mlfb = mlfb,
            PmdValuesByKey = columns.Zip(new[]
            {
                current, operatingClass, "500", "-5", "55", size, "Kombikennmelder", "isolierte Grifflaschen", letThroughEnergyFile,
                mlfb + "_Ic.txt", mlfb + "_ut.txt", mlfb + "_ot.txt",
            }).Select(c => (c.First, c.Second)).ToList()
        };
        db.Insert(DatabaseHelper.TableNameDict["3NA"],
        [
            Row("3NA3820", "50", "gG", "NH00", "3NA3820_I2t.txt"),
            Row("3NA3822", "63", "gG", "NH00", "3NA3822_I2t.txt"),
            Row("3NA3022", "63", "gG", "NH0", "3NA3022_I2t.txt"),
            Row("3NA3824", "80", "gG", "NH00", "#NO_DATA#"),
            Row("3NA3830", "100", "aM", "NH00", "3NA3830_I2t.txt"),
        ]);
        WriteBreakers(db);
        WriteMoldedCaseBreakers(db);
    }

    /// <summary>
    /// Motor starter protectors 3RV20 for a three-pole load at 400 V: setting ranges 2.8-4 A and 3.5-5 A, and one
    /// with the CLASS 20 trip class.
    /// </summary>
    internal static readonly string[] BreakerColumns =
    [
        Breaker.RatedCurrent.Key, Breaker.NumberOfPoles.Key, Breaker.Voltage.Key, Breaker.ShortCircuitBreakingCapacityIcuAt400V.Key,
        Breaker.OverloadCurrentMin.Key, Breaker.OverloadCurrentMax.Key, Breaker.TripClass.Key, Breaker.ConnectionTypeMainCircuit.Key,
        Breaker.AmbientTemperatureMax.Key, Breaker.Application.Key, Breaker.VoltageAC3.Key, Breaker.Size.Key,
    ];

    private static void WriteBreakers(PmdDatabaseRelational db)
    {
        PmdSqlEntryModel Row(string mlfb, string min, string max, string tripClass) => new()
        {
            Mlfb = mlfb,
            PmdValuesByKey = BreakerColumns.Zip(new[] { max, "3", "690", "100", min, max, tripClass, "Schraubanschluss", "60", "für Motorschutz", "690", "S00" })
                .Select(c => (c.First, c.Second)).ToList()
        };
        db.Insert(DatabaseHelper.TableNameDict["3RV"],
            [Row("3RV20214EA10", "2.8", "4", "CLASS 10"), Row("3RV20214FA10", "3.5", "5", "CLASS 10"), Row("3RV20314FA10", "3.5", "5", "CLASS 20")]);
    }

    /// <summary>
    /// Thermal-magnetic 3VA5 breakers for main switches: 100 A and 125 A rated at 40 °C, 35 kA at UL 480 V; one more of
    /// 160 A for system protection only.
    /// </summary>
    private static void WriteMoldedCaseBreakers(PmdDatabaseRelational db)
    {
        var columns = new[]
        {
            Breaker3VA.TripUnit.Key, Breaker3VA.TripUnitFunction.Key, Breaker3VA.NumberOfPoles.Key, Breaker3VA.ShortCircuitBreakingCapacityUlAt480V.Key,
            Breaker3VA.RatedCurrent.Key, Breaker3VA.RatedCurrentAt40C.Key, Breaker3VA.Application.Key, Breaker3VA.MountingType.Key,
            Breaker3VA.DesignOfHandle.Key, Breaker3VA.AmbientTemperatureMax.Key, Breaker3VA.HundertPercentRated.Key, Breaker3VA.VoltageAC.Key,
            Breaker3VA.OverloadCurrentMin.Key, Breaker3VA.OverloadCurrentMax.Key, Breaker3VA.ConnectionTypeMainCircuit.Key, Breaker3VA.FrameSize.Key,
            Breaker3VA.NConductorProtection.Key, Breaker3VA.WithDisplay.Key, Breaker3VA.WithCommunication.Key, Breaker3VA.WithMetering.Key,
        };
        db.CreateTable(DatabaseHelper.TableNameDict["3VA5"], columns, columns.Select(_ => "TEXT").ToList());
        PmdSqlEntryModel Row(string mlfb, string current, string application) => new()
        {
            Mlfb = mlfb,
            PmdValuesByKey = columns.Zip(new[]
            {
                "TM210", "LI", "3", "35", current, current, application, "Festeinbau", "Kipphebel", "70", "0", "600",
                current, current, "Schraubanschluss", "160", "", "0", "0", "0",
            }).Select(c => (c.First, c.Second)).ToList()
        };
        db.Insert(DatabaseHelper.TableNameDict["3VA5"],
            [Row("3VA51101ED320AA0", "100", "Hauptschalter"), Row("3VA51121ED320AA0", "125", "Hauptschalter"), Row("3VA51161ED320AA0", "160", "Anlagenschutz")]);
    }

    [Fact]
    public void Iec_fuse_selector_picks_the_smallest_fitting_gG_fuse_and_none_where_nothing_fits()
    {
        PmdDataTests.WritePmdDatabase();
        var selector = new IecFuseSelector(new DalrilinSqlCurveDataProvider());

        // 63 A gG at a 400 V supply: the 500 V rows serve 400 V, and of the two 63 A fuses the smaller size wins.
        Assert.Equal("3NA3822", selector.SelectFuseMlfb(63, 400, 40, FuseOperatingClass.GG));
        var details = selector.SelectFuse(50, 400, 40, FuseOperatingClass.GG);
        Assert.Equal("3NA3820", details!.Mlfb);
        Assert.Equal("NH00", details.Size);
        Assert.Equal(FuseIndicatorDesign.CombinedIndicator, details.IdentificationIndicator);

        // No fuse fits: a rated current without a row, one without its let-through curve, a 690 V supply, an ambient
        // temperature beyond the range, and the aM class that the selector does not offer.
        Assert.Null(selector.SelectFuse(40, 400, 40, FuseOperatingClass.GG));
        Assert.Null(selector.SelectFuseMlfb(80, 400, 40, FuseOperatingClass.GG));
        Assert.Null(selector.SelectFuseMlfb(63, 690, 40, FuseOperatingClass.GG));
        Assert.Null(selector.SelectFuseMlfb(63, 400, 60, FuseOperatingClass.GG));
        Assert.Null(selector.SelectFuseMlfb(100, 400, 40, FuseOperatingClass.AM));
    }

    [Fact]
    public void Iec_user_load_filter_selects_the_motor_starter_protector_whose_setting_range_holds_the_load_current()
    {
        PmdDataTests.WritePmdDatabase();
        FeederDeviceFilterInputArgs Load(double current) => new()
        {
            ProtectionDeviceType = ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20,
            Voltage = new IecNetVoltage(400), Poles = Poles.Three, RatedCurrent = current, Ikmax3Pole = 10000,
            TemperatureInsidePanel = 40, ConnectionType = ConnectionType.ScrewTerminal,
        };

        // doUnitTest is the program's own switch that takes the search space from the PMD data rather than from the
        // catalogue service that the host hands in.
        var found = UserLoadFilterHelper.SelectProtectionDevice(Load(3.0), null, out var log, doUnitTest: true);

        Assert.Equal(["3RV20214EA10"], found.Select(r => r.Mlfb));
        // No setting range holds 6 A: no device, and the log names the rated current as the reason.
        var none = UserLoadFilterHelper.SelectProtectionDevice(Load(6.0), null, out log, doUnitTest: true);
        Assert.Empty(none);
        Assert.Contains(log.FailureReasons.Reasons, r => r.ReasonNoResult == ReasonNoResult.RatedCurrentNotSupported);
    }

    [Fact]
    public void Ul_main_switch_filter_selects_the_smallest_molded_case_breaker_for_the_load()
    {
        PmdDataTests.WritePmdDatabase();
        MainSwitch3VAFilterInputArgs Load(double current) => new()
        {
            TripUnit = TripUnit3VA.TM210, Poles = Poles.Three, Voltage = new UlNetVoltage(UlMainCircuitVoltage.AC480),
            RatedCurrent = current, Ikmax3Pole = 25, TemperatureInsidePanel = 40, Standard = NetStandard.UL508,
        };
        var filter = new UlMainSwitch3VAFilter { DoUnitTest = true };

        var found = filter.SelectDevice(Load(70), null, null, out var log, out _);

        Assert.Equal(["3VA51101ED320AA0"], found.Select(r => r.Mlfb));
        // 150 A needs 187.5 A of a breaker that is not 100 % rated: no main switch fits.
        Assert.Empty(filter.SelectDevice(Load(150), null, null, out log, out _));
    }
}
