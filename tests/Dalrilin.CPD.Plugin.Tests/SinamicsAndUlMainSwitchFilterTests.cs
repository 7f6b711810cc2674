using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.PmdDataLib.Common;
using Xunit;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The converter feeder's 3VA and 3NA filters, each run twice on one instance, and the UL main switch page's 3LD5
/// selection, on the test catalogue (<see cref="DeviceSelectionTests" />).
/// </summary>
public class SinamicsAndUlMainSwitchFilterTests
{
    private const string UlSwitch30A = "3LD5310-0TK13";
    private const string UlSwitch60A = "3LD5510-0TK13";
    private const string FuseDrive = "6SL3210-1KE13-2"; // 1.1 kW, three-phase, 380-480 V, behind a 3NA fuse

    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        [UlSwitch30A] = ("3LD", UlSwitch("30")),
        [UlSwitch60A] = ("3LD", UlSwitch("60")),
        // The fuse drive's entry: 10 A on the line side behind the 16 A fuse 3NA3005 (DeviceSelectionTests), 65 kA at 400 V.
        ["SINAMICSENTRY3NA"] = ("SinamicsProtDev", new()
        {
            [SinamicsProtDev.SinamicsVfdMlfb.Key] = FuseDrive, [SinamicsProtDev.SinamicsNorm.Key] = "IEC", [SinamicsProtDev.SinamicsCountPhase.Key] = "3",
            [SinamicsProtDev.VoltageMin.Key] = "380", [SinamicsProtDev.VoltageMax.Key] = "480", [SinamicsProtDev.SinamicsRatedPower.Key] = "1100",
            [SinamicsProtDev.InputCurrentThreePhase.Key] = "10", [SinamicsProtDev.SinamicsProtDevMlfb.Key] = DeviceSelectionTests.MotorFuse,
            [SinamicsProtDev.ShortCircuitBreakingCapacityIcuAt400V.Key] = "65000",
        }),
    };

    /// <summary>A fixed-mounted 3LD5 main switch, 3 poles, door coupling, black handle, 480 V UL, of the given UL rating.</summary>
    private static Dictionary<string, string> UlSwitch(string ratedCurrent) => new()
    {
        [Switch3LD.NumberOfPoles.Key] = "3", [Switch3LD.TypeOfSwitch.Key] = "Bodenbefestigung mit Türkupplung", [Switch3LD.ColorOfOperator.Key] = "schwarz",
        [Switch3LD.ShortCircuitCurrentUl.Key] = "65000", [Switch3LD.Application.Key] = "Hauptschalter", [Switch3LD.MountingType.Key] = "Einbaugerät Festeinbautechnik",
        [Switch3LD.SuitableAsMainswitch.Key] = "true", [Switch3LD.VoltageUl.Key] = "480", [Switch3LD.AmbientTemperatureMax.Key] = "55",
        [Switch3LD.RatedCurrentUl.Key] = ratedCurrent,
    };

    [Fact]
    public void The_ul_main_switch_page_offers_no_3ld_rated_below_a_current_just_above_its_step()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        // As the main switch page fills the UL 3LD filter (MainSwitchConfiguratorViewModel.Calculate3LdMainSwitchMlfbs).
        MainSwitch3LDFilterInputArgs Args(double ratedCurrent) => new()
        {
            Voltage = new UlNetVoltage(Siemens.Dalrilin.CableDimensioning.Common.Ul.UlMainCircuitVoltage.AC480), RatedCurrent = ratedCurrent,
            Ikmax3Pole = 10000, Poles = Poles.Three, Standard = NetStandard.UL508, TemperatureInsidePanel = 40,
            Color = Color3LD.Black, SwitchType = SwitchType3LD.FloorMountingDoorCoupling,
        };
        var filter = new UlMainSwitch3LDFilter { Services = host.Plugin.Services.Backend };

        var at30 = Assert.Single(filter.SelectDevice(Args(30), CultureInfo.InvariantCulture, out _));
        // 30.3 A is more than the 30 A switch carries: the 60 A switch is the smallest that fits.
        var above30 = Assert.Single(filter.SelectDevice(Args(30.3), CultureInfo.InvariantCulture, out _));

        Assert.Equal(30, at30.RatedCurrent);
        Assert.Equal(UlSwitch60A.Replace("-", ""), above30.Mlfb.Replace("-", ""));
        Assert.Equal(60, above30.RatedCurrent);
    }

    [Fact]
    public void A_converter_3va_filter_asked_for_another_protection_type_after_a_3va_run_returns_no_breaker_and_says_why()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        // The three-phase 0.75 kW drive of the table (ConverterFeederSelectionTests) at a 400 V, 50 Hz infeed.
        SinamicsProtectionFilterInputArgs Args(ShortCircuitProtectionDeviceType type) => new()
        {
            Voltage = new IecNetVoltage(400), Ikmax3Pole = 10000, Ikmax1Pole = 5000, ProtectionDeviceType = type, RatedCurrent = 2.3,
            ConnectionType = ConnectionType.ScrewTerminal, TemperatureInsidePanel = 40, Frequency = 50, InstallationAltitude = 1000,
            Standard = NetStandard.IEC, SwitchingDeviceType = SwitchingDeviceType.None, Poles = Poles.Three, SinamicsMlfb = "6SL3210-1KE11-8",
            SinamicsFrequency = 50, SinamicsVoltage = 400, SinamicsAltitude = 1000, SinamicsTemperature = 40, AirTemperatureLoad = 40,
        };
        var filter = new IecSinamicsProtection3VAFilter(host.Plugin.Services.Backend);

        var first = filter.SelectDeviceForContext(Args(ShortCircuitProtectionDeviceType.MotorStarterProtector_3VA), null, CultureInfo.InvariantCulture, out _, out _);
        var second = filter.SelectDeviceForContext(Args(ShortCircuitProtectionDeviceType.Fuse_3NA), null, CultureInfo.InvariantCulture, out var log, out _);

        Assert.Single(first.FirstDeviceResults);
        // The 3VA filter has no breaker for a fuse request: none, and the log says the protection device doesn't suit.
        Assert.Empty(second.FirstDeviceResults);
        Assert.Equal(ReasonNoResult.InvalidProtectionDeviceForSinamics, Assert.Single(log.FailureReasons.Reasons).ReasonNoResult);
    }

    [Fact]
    public void A_converter_3na_filter_asked_for_another_protection_type_after_a_3na_run_returns_no_fuse_and_says_why()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        // A 20 °C panel, where the fuse's plain rated current applies (the row holds no rating at 40 °C).
        SinamicsProtectionFilterInputArgs Args(ShortCircuitProtectionDeviceType type) => new()
        {
            Voltage = new IecNetVoltage(400), Ikmax3Pole = 10000, Ikmax1Pole = 5000, ProtectionDeviceType = type, RatedCurrent = 10,
            ConnectionType = ConnectionType.ScrewTerminal, TemperatureInsidePanel = 20, Frequency = 50, InstallationAltitude = 1000,
            Standard = NetStandard.IEC, SwitchingDeviceType = SwitchingDeviceType.None, Poles = Poles.Three, SinamicsMlfb = FuseDrive,
            SinamicsFrequency = 50, SinamicsVoltage = 400, SinamicsAltitude = 1000, SinamicsTemperature = 40, AirTemperatureLoad = 40,
        };
        var filter = new IecSinamicsProtection3NAFilter(host.Plugin.Services.Backend);

        var first = filter.SelectDeviceForContext(Args(ShortCircuitProtectionDeviceType.Fuse_3NA), null, CultureInfo.InvariantCulture, out _, out _);
        var second = filter.SelectDeviceForContext(Args(ShortCircuitProtectionDeviceType.MotorStarterProtector_3VA), null, CultureInfo.InvariantCulture, out var log, out _);

        Assert.Equal(DeviceSelectionTests.MotorFuse, Assert.Single(first.FirstDeviceResults).Mlfb.Replace("-", ""));
        // The 3NA filter has no fuse for a breaker request: none, and the log says the protection device doesn't suit.
        Assert.Empty(second.FirstDeviceResults);
        Assert.Equal(ReasonNoResult.InvalidProtectionDeviceForSinamics, Assert.Single(log.FailureReasons.Reasons).ReasonNoResult);
    }
}
