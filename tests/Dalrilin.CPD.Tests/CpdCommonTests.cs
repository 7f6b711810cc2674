/*
 * Tests the curve database and two common models. A trip curve is written once into the curve
 * library's database file and then read back through the SQL curve data provider. The IEC main
 * switch model is round-tripped through the serializer, and the default motor current and power
 * table is queried. WriteCurveDatabase uses a lock and a static flag, so tests in this class
 * create the file only once.
 */
using System.Text.Json;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CurveDataLib.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CurveDataLib.Database;
using Siemens.Dalrilin.CurveDataLib.Model;
using Xunit;

namespace Dalrilin.CPD.Tests;

public class CpdCommonTests
{
    private const string Protector = "3RV2011-1JA10";
    private const string TripFile = Protector + "_AK_uT.txt";

    /// <summary>
    /// The lock and the flag are shared by every caller in this class. Once written is true, later
    /// calls return without touching the file.
    /// </summary>
    private static readonly object DbLock = new();
    private static bool written;

    /// <summary>
    /// Writes one trip curve into CurveData.db where the curve library reads it (Resources beside its assembly), with
    /// the library's own schema.
    /// </summary>
    private static void WriteCurveDatabase()
    {
        lock (DbLock)
        {
            if (written) return;
            written = true;
            var path = DatabaseHelper.GetDBPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            // Any earlier database at the path is removed, so the new file holds only the row
            // inserted below.
            File.Delete(path);

            var header = new CurveFileHeader { FileName = TripFile, OriginalFileName = "trip.csv", Mlfb_CircuitBreaker = Protector };
            // Four points where Y falls as X rises. The closest-Y lookup in the test depends on
            // this shape.
            var data = new CurveFileData { Points = new DataPoints { Ex = [10, 20, 50, 100], Ey = [1000, 120, 8, 0.01] } };
            using var db = new CurveDatabaseRelational();
            db.Initialize(path, isReadonly: false);
            db.CreateTables();
            db.Insert([
                new CurveSqlEntryModel
                {
                    // TypeVoltage matches the suffix that TripFile carries, and Protector ties the
                    // row to the protector being looked up.
                    TypeVoltage = "AK_uT", Protector = Protector, FileName = TripFile, OriginalFileName = "trip.csv",
                    HeaderJson = JsonSerializer.Serialize(header), DataJson = JsonSerializer.Serialize(data)
                }
            ]);
        }
    }

    [Fact]
    public void Curve_data_provider_reads_the_trip_curve_of_a_protector()
    {
        WriteCurveDatabase();
        var provider = new DalrilinSqlCurveDataProvider();

        // The voltage is passed as the text "400". Only the trip curve row exists for this
        // protector.
        var curves = provider.GetCurveData(Protector, "400");

        Assert.NotNull(curves.Tripping_uT);
        Assert.Equal(TripFile, curves.Tripping_uT.Filename);
        // Among the Y values 1000, 120, 8 and 0.01, the one closest to 100 is 120, which sits at X
        // = 20.
        Assert.Equal(20, curves.Tripping_uT.Curve.Get_X_Value_At_Closest_Y_Value(100));
        // No let-through energy row was written, and the other protector has no rows, so both come
        // back null.
        Assert.Null(curves.LetThroughEnergy);
        Assert.Null(provider.GetCurveData("3RV2011-1KA10", "400").Tripping_uT);
    }

    [Fact]
    public void Main_switch_model_keeps_its_settings_through_its_stored_form()
    {
        var mainSwitch = new MainSwitchIecModel
        {
            MainSwitchRatedCurrent = ValueWithUnit.Create(63, Unit.Ampere),
            BreakingCapacity = ValueWithUnit.Create(36, Unit.KiloAmpere),
            NumberOfPoles = 4,
            SwitchType3LD = SwitchType3LD.FrontMounted,
        };

        var json = Serializer.Instance.Serialize(mainSwitch);
        var restored = Serializer.Instance.Deserialize<MainSwitchIecModel>(json);

        // The stored JSON names the main switch type as the text Iec3VA, even though the
        // initializer never set SwitchTypeMain.
        Assert.Contains("\"SwitchTypeMain\":\"Iec3VA\"", json);
        Assert.Equal(MainSwitchType.Iec3VA, restored.SwitchTypeMain);
        Assert.Equal(63, restored.MainSwitchRatedCurrent.GetDouble(Unit.Ampere));
        Assert.Equal(36, restored.BreakingCapacity.GetDouble(Unit.KiloAmpere));
        Assert.Equal(4, restored.NumberOfPoles);
        Assert.Equal(SwitchType3LD.FrontMounted, restored.SwitchType3LD);
    }

    [Fact]
    public void Default_motor_power_follows_the_rated_current_table()
    {
        // For 400 V and IE2, a power of 370 gives the single current 1.10, and a current of 1.0
        // gives a power of 370. At 230 V, or with a current of 0, the lookup yields 0.
        Assert.Equal([1.10], IecConstants.GetDefaultCurrents(400, 370, MotorEfficiencyClass.Ie2));
        Assert.Equal(370, IecConstants.GetDefaultPower(400, 1.0, MotorEfficiencyClass.Ie2));
        Assert.Equal(0, IecConstants.GetDefaultPower(230, 1.0, MotorEfficiencyClass.Ie2));
        Assert.Equal(0, IecConstants.GetDefaultPower(400, 0, MotorEfficiencyClass.Ie2));
    }
}
