/*
 * Checks three product-data paths against a hand-written SITOP table and faked services. They are
 * the power supplies offered for a 400 V infeed, the update of a converter-driven load from the
 * converter on its line side, and the overload relay's target current for direct and star-delta
 * starts. WriteSitopDatabase must run before anything reads SITOP data. The fakes answer by member
 * name, with property getters named "get_" plus the property, and return null for anything
 * unmatched.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.DataProvider;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;
using Siemens.Dalrilin.PmdDataLib.Database;
using Xunit;

namespace Dalrilin.CPD.Designer.Tests;

/// <summary>
/// The power supplies offered for an infeed, a frequency converter load read back from its device, and the overload
/// relay's target current. The SITOP data come from PmdData.db, which the test writes where the library reads it
/// (Resources beside the library assembly) with the library's own tables; the integrity check of the shipped database
/// can't pass on a written one, so the test starts behind it through PmdDatabaseRelational.IsHashCheckedDisabled.
/// </summary>
public class ProductDataProviderAndOverloadTests
{
    /// <summary>
    /// Kept with hyphens as the devices' articles carry them; the table rows below store them with
    /// the hyphens removed.
    /// </summary>
    private const string OnePoleSitop = "6EP1333-3BA10"; // 1 phase, 85-264 V
    private const string ThreePoleSitop = "6EP1434-2BA20"; // 3 phases, 340-550 V

    /// <summary>
    /// The lock and flag together let only the first caller write the file, even when several tests
    /// call this at once.
    /// </summary>
    private static readonly object DbLock = new();
    private static bool written;

    private static void WriteSitopDatabase()
    {
        lock (DbLock)
        {
            if (written) return;
            // Set before the write, so a write that throws is not retried by later calls.
            written = true;
            // Set before the first database object below is created.
            PmdDatabaseRelational.IsHashCheckedDisabled = true;
            var path = DatabaseHelper.GetDBPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            // Removes a file left from an earlier run so the tables are created fresh; File.Delete
            // does nothing if the file is absent.
            File.Delete(path);

            using var db = new PmdDatabaseRelational();
            db.Initialize(path, isReadonly: false);
            // Number of poles, then the lowest and highest input voltage.
            string[] sitopColumns = ["PMD_AAA336_001_000", "PMD_ABJ866_001_000", "PMD_ABJ869_001_000"];
            // Every column is TEXT, so the pole counts and voltages are stored as strings.
            db.CreateTable(DatabaseHelper.TableNameDict["SITOP"], sitopColumns, sitopColumns.Select(_ => "TEXT").ToList());
            db.Insert(DatabaseHelper.TableNameDict["SITOP"],
            [
                new PmdSqlEntryModel { Mlfb = OnePoleSitop.Replace("-", ""), PmdValuesByKey = [(sitopColumns[0], "1"), (sitopColumns[1], "85"), (sitopColumns[2], "264")] },
                new PmdSqlEntryModel { Mlfb = ThreePoleSitop.Replace("-", ""), PmdValuesByKey = [(sitopColumns[0], "3"), (sitopColumns[1], "340"), (sitopColumns[2], "550")] },
            ]);
            // The preferred protection device of each unit.
            string[] protectionColumns = ["PMD_CPD_INTERNAL_0_001"];
            db.CreateTable(DatabaseHelper.TableNameDict["CpdPowerSupply"], protectionColumns, ["TEXT"]);
            db.Insert(DatabaseHelper.TableNameDict["CpdPowerSupply"],
            [
                new PmdSqlEntryModel { Mlfb = OnePoleSitop.Replace("-", ""), PmdValuesByKey = [(protectionColumns[0], "5SY6106-7")] },
                new PmdSqlEntryModel { Mlfb = ThreePoleSitop.Replace("-", ""), PmdValuesByKey = [(protectionColumns[0], "3RV2011-1AA10")] },
            ]);
        }
    }

    [Fact]
    public void A_400_V_infeed_is_offered_both_a_one_pole_and_a_three_pole_power_supply_that_fit_it()
    {
        WriteSitopDatabase();
        var (graph, store) = InMemoryGraph.Create();
        store.Project.CreateDevice("SitopCompact", "PS one pole").CreateArticle(OnePoleSitop);
        store.Project.CreateDevice("SitopCompact", "PS three poles").CreateArticle(ThreePoleSitop);
        // The helper reaches the graph through services.Backend.Graph, and these two fakes answer
        // only those two getters.
        var backend = Fake<ICpdBackendServiceContainer>.Of((name, _) => name == "get_Graph" ? graph : null);
        var services = Fake<ICpdServiceContainer>.Of((name, _) => name == "get_Backend" ? backend : null);

        // A 400 V infeed against the two units: 85-264 V with one pole and 340-550 V with three.
        var offered = SitopGetHelpers.GetAllAvailableAndFittingPowerSupplies(services, Fake<ICpdMainCircuitEnvironmentIec>.Of(),
            new IecNetVoltage(400), 1000);

        // Sorted, so the order in which the helper returns the offers does not matter.
        Assert.Equal([OnePoleSitop, ThreePoleSitop], offered.Select(o => o.Article.Mlfb).OrderBy(m => m));
    }

    [Fact]
    public void A_frequency_converter_load_read_from_its_device_is_updated_from_the_converter_found_on_its_line_side()
    {
        var (_, store) = InMemoryGraph.Create();
        var device = store.Project.CreateDevice("ElectricalLoad", "Load");
        // The load type written here is what marks the device as converter-driven; the model
        // passed in below starts empty.
        LoadDataProviderIec.WriteElectricalLoadToDevice(device, new ElectricalLoadIecModel { LoadType = CpdElectricalLoadType.MotorSinamicsControlled });
        var converter = Fake<ILineSideDevice>.Of();
        var updatedFrom = new List<object>();
        var sinamics = Fake<ISinamicsLoadHelper>.Of((name, args) =>
        {
            switch (name)
            {
                case "TryGetSizerLineSideDevice":
                    // args[1] holds the out argument, so the converter placed there is what the
                    // provider receives as the line-side device.
                    args[1] = converter;
                    return (true, false);
                case "UpdateLoadFromFrequencyConverter":
                    updatedFrom.Add(args[1]);
                    return null;
            }

            return null;
        });
        // An empty list rather than null, so the provider gets a collection with no infeeds.
        var environment = Fake<ICpdMainCircuitEnvironmentIec>.Of((name, _) => name == "GetInfeeds" ? new List<IInfeedIec>() : null);
        var provider = new LoadDataProviderIec(environment);
        provider.SetSinamicsLoadHelper(sinamics);
        var load = new ElectricalLoadIecModel();

        provider.UpdateElectricalLoadFromDevice(load, device);

        // Exactly one update, made from the converter returned by the helper.
        Assert.Equal([converter], updatedFrom);
    }

    [Theory]
    [InlineData(StartType.Direct, 10.0)]
    [InlineData(StartType.StarDelta, 5.774)]
    public void The_overload_relay_is_set_to_the_load_current_and_to_the_phase_current_for_star_delta(StartType startType, double expected)
    {
        // A 10 A load current is what both cases start from.
        var load = Fake<ICpdElectricalLoad>.Of((name, _) => name == "get_Current" ? ValueWithUnit.Create(10, Unit.Ampere) : null);
        var feeder = Fake<ICpdFeeder>.Of((name, _) => name switch
        {
            "get_OverloadProtection" => CpdOverloadProtection.ThermalOverloadRelay,
            "get_StartType" => startType,
            "get_AssociatedLoad" => load,
            _ => null
        });

        // A thermal relay of class 10 adjustable from 5.5 A to 16 A.
        var catalogue = Fake<ITechnicalDataProvider>.Of((name, args) => name == "GetValue" ? args[1] switch
        {
            "PMD_AAE928_001_000" => ValueWithUnit.Create(5.5, Unit.Ampere),
            "PMD_AAG160_001_000" => ValueWithUnit.Create(16, Unit.Ampere),
            "PMD_AAA937_001_000" => ValueWithUnit.Create("CLASS 10", Unit.String),
            _ => null
        } : null);

        var properties = new OverloadRelayConfiguratorProperties(catalogue)
            .GetProperties(feeder, Fake<ICpdInfeed>.Of(), new ComplementedMlfb());

        var target = Assert.Single(properties.Select(p => p.PropertyInfo).OfType<TargetCurrentPropertyInfo>());
        // Direct start keeps 10 A. For star-delta, 10 / √3 = 5.7735, which matches 5.774 at the
        // three decimals compared.
        Assert.Equal(expected, target.Value.GetDouble(Unit.Ampere), 3);
    }
}
