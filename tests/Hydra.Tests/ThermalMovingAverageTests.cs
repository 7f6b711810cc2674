using System.Data.SQLite;
using System.Reflection;
using HydraCalc;
using HydraCalc.DataModel;
using Xunit;
using AbstractDBConnection = HydraCalc.HydraCalc.AbstractDBConnection;

namespace Hydra.Tests;

public class ThermalMovingAverageTests
{
    // Hydra.db3 is encrypted, so the tau lookup runs on a plain database made from the shipped schema.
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

    [Fact]
    public void WindowThatDoesNotAlignWithTheElementsAveragesOverItsOwnLength()
    {
        // tau 2.5 gives a 15 s window over three 10 s elements: a ramp from standstill to 100 Nm at 10 1/min, then
        // two constant elements. The last window holds 15 s of the constant load, nothing more.
        using var tau = new HydraTau(PlainHydraDb("INSERT INTO HydraTau VALUES ('1','2',50,2.5)"));
        var cycle = new Hydra_LoadCycle(new double[] { 10, 10, 10 }, new double[] { 100, 100, 100 }, new double[] { 10, 10, 10 });

        var (moment, speed, duty) = tau.EffectiveLoadThermalmovingAverage(cycle, new Hydra_GearboxDescriptor { GearboxType = "1", GearboxStage = "2", GearboxSize = 50 });

        Assert.Equal(30, duty);
        Assert.Equal(10, speed, 6);
        Assert.Equal(100, moment, 6);
    }
}
