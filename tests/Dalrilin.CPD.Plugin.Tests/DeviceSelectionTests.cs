using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation;
using Siemens.Dalrilin.Sts.AppContainer;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Dalrilin.CPD.Designer.Tests;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.PmdDataLib.Database;
using Xunit;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The device providers of 090's DeviceProviderFactory and the UL feeder selection (UlBaseDOlFilter), on the backend
/// services that the configured plug-in built from the host's (CpdBackendServiceContainer). They read the articles
/// and their data from the host's catalogue (its technical data provider) and device data from PmdData.db. The test
/// writes both from the same rows: the host's catalogue is played by <see cref="Catalogue" />, PmdData.db is written
/// with 094's own tables. The integrity check of the shipped database (a fixed file hash) can't pass on a database
/// the test writes: the tests start behind it through the library's switch PmdDatabaseRelational.IsHashCheckedDisabled.
/// </summary>
public class DeviceSelectionTests
{
    internal const string Breaker = "3RV2021-4EA10";      // 2.8-4 A, screw terminals, up to 60 °C
    internal const string Contactor = "3RT2015-1BB41";    // S00, 24 V DC coil, 1 NO
    internal const string OverloadRelay = "3RU2116-1EB0"; // thermal, 2.8-4 A, class 10, S00
    private const string Fuse = "3NA3820";                // 50 A gG, NH00, up to 55 °C
    internal const string MotorFuse = "3NA3005";          // 16 A gG, NH0, up to 55 °C

    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        [Breaker] = ("3RV", new()
        {
            [Breaker3RV.RatedCurrent.Key] = "4", [Breaker3RV.OverloadCurrentMin.Key] = "2.8", [Breaker3RV.OverloadCurrentMax.Key] = "4",
            [Breaker3RV.ConnectionTypeMainCircuit.Key] = "Schraubanschluss", [Breaker3RV.Size.Key] = "S0", [Breaker3RV.AmbientTemperatureMax.Key] = "60",
            [Breaker3RV.TripCurrentIi.Key] = "52", [Breaker3RV.Application.Key] = "für Motorschutz",
            [Breaker3RV.NumberOfNOContacts.Key] = "1", [Breaker3RV.NumberOfNCContacts.Key] = "1",
        }),
        ["3RV2021-4FA10"] = ("3RV", new()
        {
            [Breaker3RV.RatedCurrent.Key] = "5", [Breaker3RV.OverloadCurrentMin.Key] = "3.5", [Breaker3RV.OverloadCurrentMax.Key] = "5",
            [Breaker3RV.ConnectionTypeMainCircuit.Key] = "Schraubanschluss", [Breaker3RV.Size.Key] = "S0", [Breaker3RV.AmbientTemperatureMax.Key] = "50",
        }),
        [Contactor] = ("3RT2", new()
        {
            [Contactor3RT.ConnectionTypeMainCircuit.Key] = "Schraubanschluss", [Contactor3RT.ConnectionTypeControlCircuit.Key] = "Schraubanschluss",
            [Contactor3RT.ControlSupplyVoltageType.Key] = "DC", [Contactor3RT.ControlSupplyVoltageAtDC.Key] = "24", [Contactor3RT.Size.Key] = "S00",
            [Contactor3RT.AmbientTemperatureMax.Key] = "60", [Contactor3RT.NumberOfNOContacts.Key] = "1", [Contactor3RT.NumberOfNCContacts.Key] = "0",
        }),
        [OverloadRelay] = ("3RU", new()
        {
            [OverloadRelay3RU.OverloadCurrentMin.Key] = "2.8", [OverloadRelay3RU.OverloadCurrentMax.Key] = "4", [OverloadRelay3RU.TripClass.Key] = "CLASS 10",
            [OverloadRelay3RU.ConnectionTypeMainCircuit.Key] = "Schraubanschluss", [OverloadRelay3RU.ConnectionTypeControlCircuit.Key] = "Schraubanschluss",
            [OverloadRelay3RU.Size.Key] = "S00", [OverloadRelay3RU.AmbientTemperatureMax.Key] = "60",
        }),
        [Fuse] = ("3NA", new()
        {
            [Fuse3NA.RatedCurrent.Key] = "50", [Fuse3NA.OperatingClass.Key] = "gG", [Fuse3NA.VoltageAC.Key] = "500", [Fuse3NA.AmbientTemperatureMin.Key] = "-5",
            [Fuse3NA.AmbientTemperatureMax.Key] = "55", [Fuse3NA.Size.Key] = "NH00", [Fuse3NA.IndicatorDesign.Key] = "Kombikennmelder",
            [Fuse3NA.MountingType.Key] = "isolierte Grifflaschen", [Fuse3NA.LetThroughEnergyCurveFileName.Key] = "3NA3820_I2t.txt",
            [Fuse3NA.LetThroughCurrentCurveFileName.Key] = "3NA3820_Ic.txt", [Fuse3NA.TrippingCurveLowerToleranceCurveFileName.Key] = "3NA3820_ut.txt",
            [Fuse3NA.TrippingCurveUpperToleranceCurveFileName.Key] = "3NA3820_ot.txt",
        }),
        [MotorFuse] = ("3NA", new()
        {
            [Fuse3NA.RatedCurrent.Key] = "16", [Fuse3NA.OperatingClass.Key] = "gG", [Fuse3NA.VoltageAC.Key] = "500", [Fuse3NA.AmbientTemperatureMin.Key] = "-5",
            [Fuse3NA.AmbientTemperatureMax.Key] = "55", [Fuse3NA.Size.Key] = "NH0", [Fuse3NA.IndicatorDesign.Key] = "Kombikennmelder",
            [Fuse3NA.MountingType.Key] = "isolierte Grifflaschen", [Fuse3NA.LetThroughEnergyCurveFileName.Key] = "3NA3005_400V_DE.txt",
            [Fuse3NA.LetThroughCurrentCurveFileName.Key] = "3NA3005_400V_DS.txt", [Fuse3NA.TrippingCurveLowerToleranceCurveFileName.Key] = "3NA3005_400V_AK_uT.txt",
            [Fuse3NA.TrippingCurveUpperToleranceCurveFileName.Key] = "3NA3005_400V_AK_oT.txt",
            // No auxiliary contacts (the device creator reads the breaker properties of any protector first).
            [Breaker3RV.NumberOfNOContacts.Key] = "0", [Breaker3RV.NumberOfNCContacts.Key] = "0",
        }),
        // One UL combination: a 2 hp motor at 480 V (FLC 3.4 A) behind the 3RV breaker (construction type F, setting
        // range 2.8-4 A, no separate overload relay), switched by the 3RT contactor; coordination type 1, 65 kA.
        ["UL0001"] = ("Export_UL", new()
        {
            [MasterTableUl.MasterTableUl_UlMainCircuitVoltage.Key] = "480V", [MasterTableUl.MasterTableUl_Voltage.Key] = "480",
            [MasterTableUl.MasterTableUl_Power.Key] = "2", [MasterTableUl.MasterTableUl_CurrentFlc.Key] = "3.4", [MasterTableUl.MasterTableUl_CurrentFla.Key] = "3.4",
            [MasterTableUl.MasterTableUl_ConstructionType.Key] = "F", [MasterTableUl.MasterTableUl_CoordinationType.Key] = "1",
            [MasterTableUl.MasterTableUl_ShortCircuitRating.Key] = "65",
            [MasterTableUl.MasterTableUl_OverloadLowerCurrentMCB.Key] = "2.8", [MasterTableUl.MasterTableUl_OverloadUpperCurrentMCB.Key] = "4",
            [MasterTableUl.MasterTableUl_CircuitBreakerRegex.Key] = "^3RV2021-4EA10$", [MasterTableUl.MasterTableUl_ContactorRegex.Key] = "^3RT2015-1BB4.$",
            [MasterTableUl.MasterTableUl_OverloadRelayRegex.Key] = "",
        }),
        // One IEC combination: a 1.5 kW motor at 400 V, direct on line, coordination type 2 at 50 kA, behind the 3RV
        // breaker, switched by the 3RT contactor, the 3RU thermal overload relay (class 10) set to 2.8-4 A.
        ["IEC0001"] = ("Export_IEC", new()
        {
            [MasterTable.MasterTableMainCircuitVoltage.Key] = "400", [MasterTable.MasterTableStandardPower.Key] = "1500",
            [MasterTable.MasterTableMaxMotorCurrentIE2.Key] = "4", [MasterTable.MasterTableMaxMotorCurrentIE3.Key] = "4",
            [MasterTable.MasterTableResponseValueCurrentOverloadRelayStartValue.Key] = "2.8",
            [MasterTable.MasterTableResponseValueCurrentOverloadRelayEndValue.Key] = "4", [MasterTable.MasterTableStart.Key] = "DOL",
            [MasterTable.MasterTableShortCircuitBreakingCapacity.Key] = "50000", [MasterTable.MasterTableAllocationType.Key] = "2",
            [MasterTable.MasterTableClass.Key] = "10", [MasterTable.MasterTableCircuitBreakerMLFB.Key] = "^3RV2021-4EA10$",
            [MasterTable.MasterTableSwitchingDevice.Key] = "^3RT2015-1BB4.$", [MasterTable.MasterTableOverloadRelay.Key] = "^3RU2116-1EB0$",
        }),
        // Its fused twin: no circuit-breaker entry, 16 A gG fuses instead.
        ["IEC0002"] = ("Export_IEC", new()
        {
            [MasterTable.MasterTableMainCircuitVoltage.Key] = "400", [MasterTable.MasterTableStandardPower.Key] = "1500",
            [MasterTable.MasterTableMaxMotorCurrentIE2.Key] = "4", [MasterTable.MasterTableMaxMotorCurrentIE3.Key] = "4",
            [MasterTable.MasterTableResponseValueCurrentOverloadRelayStartValue.Key] = "2.8",
            [MasterTable.MasterTableResponseValueCurrentOverloadRelayEndValue.Key] = "4", [MasterTable.MasterTableStart.Key] = "DOL",
            [MasterTable.MasterTableShortCircuitBreakingCapacity.Key] = "50000", [MasterTable.MasterTableAllocationType.Key] = "2",
            [MasterTable.MasterTableClass.Key] = "10", [MasterTable.MasterTableRatedCurrentFuseIEC.Key] = "16", [MasterTable.MasterTableOperatingClassFuse.Key] = "gG",
            [MasterTable.MasterTableSwitchingDevice.Key] = "^3RT2015-1BB4.$", [MasterTable.MasterTableOverloadRelay.Key] = "^3RU2116-1EB0$",
        }),
    };

    /// <summary>The rows above and every other test class's static CatalogueRows, written together as one catalogue.</summary>
    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> Rows = typeof(DeviceSelectionTests).Assembly.GetTypes()
        .Select(type => type.GetField("CatalogueRows", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null))
        .OfType<Dictionary<string, (string Table, Dictionary<string, string> Values)>>().SelectMany(rows => rows).ToDictionary();

    private static readonly object DbLock = new();
    private static bool written;

    internal static void WritePmdDatabase()
    {
        lock (DbLock)
        {
            if (written) return;
            written = true;
            PmdDatabaseRelational.IsHashCheckedDisabled = true;
            var path = DatabaseHelper.GetDBPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            File.Delete(path);

            using var db = new PmdDatabaseRelational();
            db.Initialize(path, isReadonly: false);
            foreach (var table in Rows.GroupBy(row => row.Value.Table))
            {
                var columns = table.SelectMany(row => row.Value.Values.Keys).Distinct().ToList();
                var name = DatabaseHelper.TableNameDict[table.Key];
                db.CreateTable(name, columns, columns.Select(_ => "TEXT").ToList());
                db.Insert(name, table.Select(row => new PmdSqlEntryModel
                {
                    Mlfb = row.Key.Replace("-", ""),
                    PmdValuesByKey = columns.Select(key => (key, row.Value.Values.GetValueOrDefault(key, ""))).ToList()
                }).ToList());
            }
        }
    }

    /// <summary>The host's product catalogue (its technical data provider), holding the articles of <see cref="Rows" />.</summary>
    internal sealed class Catalogue : ITechnicalDataProvider
    {
        public IEnumerable<ArticleNumber> FindArticles(Regex searchPattern)
            => Rows.Where(row => !row.Value.Table.StartsWith("Export_") && searchPattern.IsMatch(row.Key)).Select(row => NewArticleNumber(row.Key));

        /// <summary>The host's article number of an MLFB (its constructor is the host's).</summary>
        private static ArticleNumber NewArticleNumber(string mlfb)
            => (ArticleNumber)Activator.CreateInstance(typeof(ArticleNumber), BindingFlags.NonPublic | BindingFlags.Instance, null, [mlfb], null)!;

        public ValueWithUnit GetValue(string mlfb, string pmdKey)
        {
            var row = Rows.FirstOrDefault(r => r.Key.Replace("-", "") == mlfb.Replace("-", "")).Value;
            return row.Values?.TryGetValue(pmdKey, out var value) == true && value != ""
                ? double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? ValueWithUnit.Create(number, UnitOf(mlfb, pmdKey)) : ValueWithUnit.Create(value)
                : ValueWithUnit.CreateNull(Unit.String);
        }

        /// <summary>A number's unit as the catalogue gives it: the unit of the PMD of the article's product group.</summary>
        private static Unit UnitOf(string mlfb, string pmdKey)
            => PmdProducts.GetPmdDescrByKey(PmdHelper.GetPmdProductGroup(mlfb), pmdKey)?.Unit is { Length: > 0 } symbol ? Unit.ParseSymbol(symbol) : Unit.Number;

        public ValueWithUnit GetValue(ArticleNumber mlfb, string pmdKey) => GetValue(mlfb.Full, pmdKey);

        public ValueWithUnit GetCurrentConsumption(IReadOnlyNetworkInterface networkInterface) => ValueWithUnit.CreateNull(Unit.Ampere);

        public ValueWithUnit GetCurrentConsumptionMax(IReadOnlyNetworkInterface networkInterface) => ValueWithUnit.CreateNull(Unit.Ampere);
    }

    private static ICpdBackendServiceContainer ConfiguredBackend()
    {
        WritePmdDatabase();
        var host = new DesignerHost();
        host.Backend.SetupGet(b => b.TechnicalDataProvider).Returns(new Catalogue());
        return host.Plugin.Services.Backend;
    }

    [Fact]
    public void Device_providers_select_a_circuit_breaker_and_a_fuse_from_the_catalogue_and_none_where_the_panel_is_too_hot()
    {
        var services = ConfiguredBackend();
        IecDeviceSelectorInputArgs Load(int temperature) => new()
        {
            MainCircuitVoltage = 400, Current = 3.4, ConnectionType = ConnectionType.ScrewTerminal, TemperatureInsidePanel = temperature,
            ControlCircuitVoltageType = ControlSupplyVoltageType.DC, ControlCircuitVoltage = 24, Frequency = 50,
        };

        var breakers = DeviceProviderFactory.CreateDeviceProvider("^3RV2021-4.A10", services);
        var fuses = DeviceProviderFactory.CreateDeviceProvider("^3NA38..", services);

        Assert.IsType<CircuitBreakerProvider>(breakers);
        // Both protectors of the family fit a 40 °C panel, with their size and main connection type from the catalogue.
        var breaker = breakers.ComplementMlfb(Load(40)).First(a => a.ArticleMlfb == Breaker);
        Assert.Equal(2, breakers.Articles.Count);
        Assert.Equal(DalrilinDeviceSize.S0, breaker.DalrilinDeviceSize);
        Assert.Equal(ConnectionType.ScrewTerminal, breaker.ConnectionTypeMainCircuit);
        Assert.Equal(DeviceType.DalrilinMotorStarterProtector, breaker.DeviceType);
        var fuse = Assert.Single(fuses.ComplementMlfb(Load(40)));
        Assert.Equal(Fuse, fuse.ArticleMlfb);
        Assert.Equal("NH00", fuse.DeviceSize!.ToString());
        // At 55 °C only the protector rated up to 60 °C fits; at 65 °C no protector and no fuse does.
        Assert.Equal([Breaker], breakers.ComplementMlfb(Load(55)).Select(a => a.ArticleMlfb));
        Assert.Empty(breakers.ComplementMlfb(Load(65)));
        Assert.Empty(fuses.ComplementMlfb(Load(65)));
    }

    [Fact]
    public void Ul_feeder_selection_combines_breaker_and_contactor_of_the_master_table_and_reports_why_none_fits()
    {
        var services = ConfiguredBackend();
        UlDeviceSelectorInputArgs Motor(double fla) => new()
        {
            UlMainCircuitVoltage = UlMainCircuitVoltage.AC480, Power = 2, CurrentFlc = 3.4, CurrentFla = fla, ServiceFactor = 1.15,
            UlConstructionType = UlConstructionType.F, StartType = StartType.Direct, OverloadProtection = CpdOverloadProtection.InMCB,
            CoordinationType = CpdCoordinationType.CoordType1, ShortCircuitCurrentRating = 65, ConnectionType = ConnectionType.ScrewTerminal,
            ControlCircuitVoltageType = ControlSupplyVoltageType.DC, ControlCircuitVoltage = 24, Frequency = 60, TemperatureInsidePanel = 40,
        };
        // As the UL feeder page creates it (FeederUlContainerViewModel).
        var filter = new UlBaseDOlFilter(services);

        var feeder = Assert.Single(filter.SelectBestFeeder(Motor(3.4), out _, out _));

        Assert.Equal(Breaker, feeder.ShortCircuitProtectionMlfb.ArticleMlfb);
        Assert.Equal(Contactor, feeder.SwitchingMlfb.ArticleMlfb);
        Assert.Null(feeder.OverloadProtectionMlfb);
        Assert.Equal(2.8, feeder.OverloadSettingLowerCurrent);
        Assert.Equal(4, feeder.OverloadSettingUpperCurrent);
        // 4.5 A is beyond the breaker's setting range: no feeder, and the log names the master-table column that left
        // none, with the current (master-table columns have no user-facing reason of their own).
        Assert.Empty(filter.SelectBestFeeder(Motor(4.5), out var log, out _));
        var reason = Assert.Single(log.FailureReasons.Reasons);
        Assert.Equal(PmdName.MasterTableUl_OverloadUpperCurrentMCB, reason.MessageInfo1);
        Assert.Equal(4.5, Assert.IsType<PmdValue>(reason.MessageInfo2).DoubleValue);
    }

    [Fact]
    public void A_new_motor_feeder_gets_its_direct_on_line_devices_from_the_coordination_table()
    {
        WritePmdDatabase();
        var host = new DesignerHost(new Catalogue());
        var feeder = CableDimensioningTests.NewMotorFeeder(host);
        feeder.ProtectionType = ProtectionType.Fuseless;
        // As the feeder page selects classic controls (FeederIecMotorDirectOnlineConfigureViewModel, FeederIecContainerViewModel).
        var helper = new IecDirectOnlineClassicControlsDeviceSelectionHelper(host.Plugin.Services.Backend, new IecBaseDOlFilter(host.Plugin.Services.Backend));

        var result = Assert.Single(helper.SelectDevices(feeder, feeder.AssociatedLoad, host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single(), out _));

        // A new motor runs continuously (the load's default); a fuseless feeder gets the breaker row.
        Assert.Equal(MotorOperatingMode.Continuous, feeder.AssociatedLoad.OperatingMode);
        Assert.Equal(Breaker, result.ShortCircuitProtectionMlfb.ArticleMlfb);
        Assert.Equal(Contactor, result.SwitchingMlfb.ArticleMlfb);
        Assert.Equal(OverloadRelay, result.OverloadProtectionMlfb.ArticleMlfb);
    }

    [Fact]
    public void A_soft_started_motor_feeder_with_the_default_protection_gets_the_starter_and_its_fuses()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorSoftStarted }, host.Graph);
        var feeder = Assert.Single(host.Plugin.Environments.Iec.GetFeeders(host.Graph));
        feeder.SoftStarterConfig.IsLineContactorRequired = false;
        // The soft-starter engine (stand-in) sizes the starter of a 55 kW motor at 400 V.
        var cpd = new StsAppContainer("en", "SI").GetCpdInterface(Fake<INotificationControl>.Of(), null);
        cpd.EnvironmentAndSupplySimulation.Voltage.Value = "400";
        cpd.MotorSimulation.RatedPower.Value = 55;

        var result = Assert.Single(new SoftStarterDeviceSelector(host.Plugin.Services).SelectDevices(feeder,
            host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single(), cpd.SoftStarterSelection, cpd.SoftStarterSelection.SoftStarters.Collection.First()));

        // The host's default protection is fused: the starter comes with fuses.
        Assert.Equal(ProtectionType.Fused, feeder.ProtectionType);
        Assert.Equal(ReasonNoResult.None, result.NoResultFailureReason);
        Assert.StartsWith("FUSE-", Assert.Single(result.ShortCircuitProtectors).ArticleNumber);
    }
}
