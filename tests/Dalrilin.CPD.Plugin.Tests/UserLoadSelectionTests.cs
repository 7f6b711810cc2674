using System.Collections.Generic;
using System.Linq;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.PmdDataLib.Common;
using Xunit;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The protection of a user-defined load, selected as the feeder page selects it (UserDefinedIecDeviceSelectionHelper), from
/// rows of the 3VA, 5SY, 3RV and 3NA families (breaking capacities in kA) written into PmdData.db and the host's catalogue
/// (<see cref="DeviceSelectionTests" />).
/// </summary>
public class UserLoadSelectionTests
{
    private const string Breaker = "3VA2025-5HL32-0AA0"; // 25 A, 3 poles, starter protection, 690 V, 55 kA at 415 V
    private const string Fuse = "3NA3010";               // 25 A gG, 500 V, 120 kA
    private const string Protector = "3RV2031-4BA20";    // 14-20 A, spring-type terminals, 690 V, 100 kA at 400 V

    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        [Breaker] = ("3VA2", new()
        {
            [Breaker3VA.Application.Key] = "Starterschutz", [Breaker3VA.RatedCurrent.Key] = "25", [Breaker3VA.NumberOfPoles.Key] = "3",
            [Breaker3VA.VoltageAC.Key] = "690", [Breaker3VA.ShortCircuitBreakingCapacityIcuAt415V.Key] = "55", [Breaker3VA.AmbientTemperatureMax.Key] = "70",
        }),
        // B 20 A miniature circuit breakers, 230/400 V, 6 kA after EN 60898: three poles and 1+N.
        ["5SY6320-7"] = Mcb("3", "3P"),
        ["5SY6520-7"] = Mcb("2", "1P+N"),
        [Protector] = ("3RV", new()
        {
            [Breaker3RV.RatedCurrent.Key] = "20", [Breaker3RV.OverloadCurrentMin.Key] = "14", [Breaker3RV.OverloadCurrentMax.Key] = "20",
            [Breaker3RV.Voltage.Key] = "690", [Breaker3RV.ShortCircuitBreakingCapacityIcuAt400V.Key] = "100", [Breaker3RV.TripClass.Key] = "CLASS 10",
            [Breaker3RV.ConnectionTypeMainCircuit.Key] = "Federzuganschluss", [Breaker3RV.AmbientTemperatureMax.Key] = "60",
            [Breaker3RV.Size.Key] = "S2", [Breaker3RV.Application.Key] = "für Motorschutz",
        }),
        [Fuse] = ("3NA", new()
        {
            [Fuse3NA.RatedCurrent.Key] = "25", [Fuse3NA.RatedCurrentAt40C.Key] = "25", [Fuse3NA.OperatingClass.Key] = "gG", [Fuse3NA.VoltageAC.Key] = "500",
            [Fuse3NA.ShortCircuitBreakingCapacityIcuIec60269.Key] = "120", [Fuse3NA.AmbientTemperatureMin.Key] = "-5", [Fuse3NA.AmbientTemperatureMax.Key] = "55",
        }),
    };

    private static (string, Dictionary<string, string>) Mcb(string poles, string design) => ("5SY", new()
    {
        [Breaker5SY.NumberOfPoles.Key] = poles, [Breaker5SY.PoleDesign.Key] = design, [Breaker5SY.TrippingCharacteristic.Key] = "B",
        [Breaker5SY.RatedCurrentAt35C.Key] = "20", [Breaker5SY.VoltageOnePhaseAC.Key] = "230", [Breaker5SY.VoltageMultiPhaseAC.Key] = "400",
        [Breaker5SY.ShortCircuitBreakingCapacityIcnEn60898.Key] = "6", [Breaker5SY.AmbientTemperatureMax.Key] = "55",
    });

    /// <summary>
    /// A new user-defined load of the host's defaults (three poles, 400 V, 50 kA, 35 °C in the panel) on a new infeed, whose
    /// protection the feeder page selects up to 20 A.
    /// </summary>
    private static (IFeederIec Feeder, InfeedIecSettings Infeed, UserDefinedIecDeviceSelectionHelper Helper) NewUserLoad()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(new CreateLoadFeederGroupInfo(host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph,
            host.Store.Project, "test").Group) { ElectricalLoadType = CpdElectricalLoadType.UserDefinedLoad }, host.Graph);
        var feeder = Assert.Single(host.Plugin.Environments.Iec.GetFeeders(host.Graph));
        feeder.UserDefinedConfig.MaxRatedCurrentOfShortCircuitProtectionDevice = 20;
        // As the feeder page creates its selection helper (FeederIecUserDefinedConfigureViewModel).
        return (feeder, (InfeedIecSettings)host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single(),
            new UserDefinedIecDeviceSelectionHelper(host.Plugin.Services.Backend));
    }

    [Fact]
    public void A_user_defined_load_finds_its_3va_by_the_breaking_capacity_in_ka()
    {
        var (feeder, infeed, helper) = NewUserLoad();
        feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType = ShortCircuitProtectionDeviceType.SystemProtector_3VA;

        var breaker = Assert.Single(helper.SelectDevices(feeder, feeder.AssociatedLoad, infeed, out _));

        // 50 kA three-pole give 25 kA single-pole at the infeed: within the 55 kA at 415 V.
        Assert.Equal(Breaker.Replace("-", ""), breaker.Mlfb);
        Assert.Equal(690, breaker.Voltage);
    }

    [Fact]
    public void A_three_pole_user_defined_load_finds_its_3rv20_by_the_breaking_capacity_in_ka()
    {
        var (feeder, infeed, helper) = NewUserLoad();
        feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType = ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20;

        var protector = Assert.Single(helper.SelectDevices(feeder, feeder.AssociatedLoad, infeed, out _));

        // 20 A within the setting range, 50 kA within the 100 kA at 400 V.
        Assert.Equal((Protector.Replace("-", ""), 100), (protector.Mlfb, protector.BreakingCapacityIcu));
    }

    [Fact]
    public void A_user_defined_load_finds_its_5sy_and_3na_at_the_ik_of_the_infeed_page_and_no_fuse_beyond_its_breaking_capacity()
    {
        var (feeder, infeed, helper) = NewUserLoad();
        IReadOnlyList<IDeviceFilterResult> Select(ShortCircuitProtectionDeviceType type, double kiloAmpere, out DeviceFilterLog log)
        {
            feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType = type;
            // As the infeed page stores Ik max (InfeedIecSettingsViewModel.Save): in kA.
            infeed.IkMax = kiloAmpere.As(Unit.KiloAmpere);
            return helper.SelectDevices(feeder, feeder.AssociatedLoad, infeed, out log);
        }

        var threePoles = Assert.Single(Select(ShortCircuitProtectionDeviceType.MiniatureCircuitBreaker_5SY, 6, out _));
        feeder.AssociatedLoad.Pole = Poles.OnePlusNeutral;
        var onePlusN = Assert.Single(Select(ShortCircuitProtectionDeviceType.MiniatureCircuitBreaker_5SY, 6, out _));
        var fuse = Assert.Single(Select(ShortCircuitProtectionDeviceType.Fuse_3NA, 6, out _));
        var none = Select(ShortCircuitProtectionDeviceType.Fuse_3NA, 150, out var log);

        // Three poles: the 230 V rating against 3 kA single-pole; 1+N: the 400 V rating against the 6 kA.
        Assert.Equal(["5SY63207", "5SY65207"], new[] { threePoles.Mlfb, onePlusN.Mlfb });
        Assert.Equal((Fuse, 500), (fuse.Mlfb, fuse.Voltage));
        // 150 kA are beyond the fuse's 120 kA: no fuse, and the log says why, in kA.
        Assert.Empty(none);
        var reason = Assert.Single(log.FailureReasons.Reasons);
        Assert.Equal((ReasonNoResult.IkmaxNotSupportedByProductGroup, 150), (reason.ReasonNoResult, Assert.IsType<PmdValue>(reason.MessageInfo1).IntValue));
    }
}
