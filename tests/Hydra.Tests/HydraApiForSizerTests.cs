using System.Data.SQLite;
using System.Reflection;
using HydraCalc;
using HydraForSizerApi;
using Xunit;
using AbstractDBConnection = HydraCalc.HydraCalc.AbstractDBConnection;

namespace Hydra.Tests;

public class HydraApiForSizerTests
{
    // Hydra.db3 is encrypted (SEE) and its password is not in the tree, so HydraCalc.buildDBConnection cannot open it
    // here: the calculation starts behind that open, on a plain database made from the shipped schema.
    private static AbstractDBConnection PlainHydraDb(params string[] rows)
    {
        var conn = new SQLiteConnection("Data Source=:memory:");
        conn.Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Hydra.schema.sql")) + string.Join(";", rows);
        cmd.ExecuteNonQuery();
        var db = new AbstractDBConnection();
        typeof(AbstractDBConnection).GetProperty("conn", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(db, conn);
        return db;
    }

    // gearbox type 1, stage 2, size 50, ratio 40/3, mounting position 1, oil type 0, ventilation 1
    private static readonly string[] Rows =
    {
        "INSERT INTO Hydra VALUES ('1','2',50,NULL,40,3,1,'0',1,0, 30,0.05,0.01,0,0,0)",
        "INSERT INTO HydraTau VALUES ('1','2',50,20)",
        "INSERT INTO Mech_Util VALUES ('1','2','50','40','3', 800,900,1000,1100, 5000,3,20000,500)",
        "INSERT INTO Frad_Util VALUES ('1','Z2','50', 10000, 2000)"
    };

    private static GearboxDescriptor Gear() => new GearboxDescriptor
    {
        GearboxType = 1, GearboxStage = 2, GearboxSize = 50, GearboxTransmissionNum = 40, GearboxTransmissionDen = 3,
        MountingPosition = 1, MotorVentilation = 1, GearboxOil = 0
    };

    [Fact]
    public void GearboxThermalAndMechanicalUtilisationThroughHydraApiForSizer()
    {
        // the program's path: HydraApiForSizer finds the implementation under HydraForSizer\ through the plugin manager
        using (var api = new HydraApiForSizer())
        {
            Assert.NotNull(api);
        }

        // 400 Nm at 60 1/min (800 1/min at the input) for 100 s, then 200 Nm at 60 1/min for 100 s
        var load = new LoadDescriptorTimeDependent
        {
            AmbientTemperature = 20,
            LoadCycle = new LoadCycleDescription(new double[] { 100, 100 }, new double[] { 400, 200 }, new double[] { 60, 60 })
        };
        using var imp = new HydraApiForSizerImplementation(PlainHydraDb(Rows));
        IResultsHydra r = Assert.Single(imp.calcUtilization(new List<GearboxDescriptor> { Gear() }, load));

        // thermal: tau 20 is not critical, effective torque from the cycle, oil 30 + 0.05 T + 0.01 n
        Assert.InRange(r.OilTemperature!.Value, 30 + 0.05 * 200 + 0.01 * 400, 30 + 0.05 * 400 + 0.01 * 800);
        Assert.Equal(r.OilTemperature.Value / 90 * 100, r.ThermalUtilization!.Value, 6);
        Assert.Equal(IResultsHydra.GearboxStatus.OK, r.StatusThermalUtilization);
        // mechanical: max torque 400 against the SD limit 800 at least; radial forces: none
        Assert.True(r.MechanicalUtilization >= 50);
        Assert.Equal(IResultsHydra.GearboxStatus.OK, r.StatusMechanicalUtilization);
        Assert.Equal(0, r.MechanicalUtilizationOutputShaft);
    }

    [Fact]
    public void GearMissingInTheDatabaseIsReported()
    {
        var load = new LoadDescriptorTimeDependent
        {
            LoadCycle = new LoadCycleDescription(new double[] { 100, 100 }, new double[] { 400, 200 }, new double[] { 60, 60 })
        };
        using var imp = new HydraApiForSizerImplementation(PlainHydraDb());
        Assert.Throws<ENoGearDataFoundThermalUtilization>(() => imp.calcUtilization(new List<GearboxDescriptor> { Gear() }, load));
    }

    [Fact]
    public void AboveThreeThousandInputSpeedTheOilTemperatureIsExtrapolatedLinearly()
    {
        // model 0 (up to 1000 1/min) must not be used; model 1: T = 30 + 1e-5 n^2
        using var db = PlainHydraDb(
            "INSERT INTO Hydra VALUES ('1','2',50,NULL,40,3,1,'0',1,0, 99,0,0,0,0,0)",
            "INSERT INTO Hydra VALUES ('1','2',50,NULL,40,3,1,'0',1,1, 30,0,0,0,1e-5,0)");
        using var calc = new HydraCalc.HydraCalc(db);
        var gd = new HydraCalc.DataModel.Hydra_GearboxDescriptor { GearboxType = "1", GearboxStage = "2", GearboxSize = 50, GearboxTeethNoZ1 = 40, GearboxTeethNoZ2 = 3, MountingPosition = 1, MotorVentilation = 1 };
        var load = new HydraCalc.DataModel.Hydra_LoadDescriptor { GearboxEffektiveInputSpeedThermal = 3400, AmbientTemperature = 20 };
        // 120 at 3000, 92.5 at 2500: 120 + 27.5 / 500 * 400 = 142 (the quadratic model itself would give 145.6)
        Assert.Equal(142, calc.calcOilsumptemperatureWithNumerator(gd, load), 9);
        load.GearboxEffektiveInputSpeedThermal = 2000;
        Assert.Equal(70, calc.calcOilsumptemperatureWithNumerator(gd, load), 9);
    }
}
