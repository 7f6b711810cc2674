using Microsoft.Data.Sqlite;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.PmdDataLib.Database;
using Xunit;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;

namespace Dalrilin.CPD.Tests;

/// <summary>
/// The filter tests that 090 ships (case generators and expectation checks) on plain catalogue rows: the rows are
/// added beside the ones PmdDataTests writes into PmdData.db, under the column keys the library reads.
/// </summary>
public class FilterExpectationCheckTests
{
    private const string ThreePhaseDrive = "6SL3299-0TH00-0XX0";
    private const string SinglePhaseDrive = "6SL3299-0SP00-0XX0";
    private const string ThreePoleSitop = "6EP14330AA00";
    private const string OnePoleSitop = "6EP13321LB00";

    private static readonly object RowsLock = new();
    private static bool rowsWritten;

    /// <summary>
    /// A three-phase drive for 380-480 V and a single-phase one for 200-240 V in the drive assignment table, a
    /// three-pole and a one-pole SITOP, and the IEC 60269 breaking capacity (120 kA) of the 50 A fuse 3NA3820.
    /// </summary>
    private static void WriteRows()
    {
        PmdDataTests.WritePmdDatabase();
        lock (RowsLock)
        {
            if (rowsWritten) return;
            rowsWritten = true;

            using var connection = new SqliteConnection($"Data Source={DatabaseHelper.GetDBPath()}");
            connection.Open();
            var sina = Pmds.SinamicsProtDev.SinamicsVfdMlfb.TableName;
            string[] sinaColumns =
            [
                Pmds.SinamicsProtDev.SinamicsVfdMlfb.Key, Pmds.SinamicsProtDev.SinamicsProtDevMlfb.Key, Pmds.SinamicsProtDev.SinamicsNorm.Key,
                Pmds.SinamicsProtDev.SinamicsCountPhase.Key, Pmds.SinamicsProtDev.VoltageMin.Key, Pmds.SinamicsProtDev.VoltageMax.Key,
                Pmds.SinamicsProtDev.SinamicsRatedPower.Key, Pmds.SinamicsProtDev.InputCurrentOnePhase.Key,
                Pmds.SinamicsProtDev.InputCurrentThreePhase.Key, Pmds.SinamicsProtDev.ProtDeviceRatedCurrent.Key, Pmds.SinamicsProtDev.SinamicsSize.Key,
            ];
            Upsert(connection, sina, sinaColumns, "H4SINA3PH", [ThreePhaseDrive, "3NA3805", "IEC", "3", "380", "480", "2200", "9.4", "5.3", "16", "FSA"]);
            Upsert(connection, sina, sinaColumns, "H4SINA1PH", [SinglePhaseDrive, "3NA3805", "IEC", "1", "200", "240", "750", "7.1", "0", "16", "FSA"]);
            Upsert(connection, Pmds.Sitop.NumberOfPoles.TableName, [Pmds.Sitop.NumberOfPoles.Key], ThreePoleSitop, ["3"]);
            Upsert(connection, Pmds.Sitop.NumberOfPoles.TableName, [Pmds.Sitop.NumberOfPoles.Key], OnePoleSitop, ["1"]);
            Upsert(connection, DatabaseHelper.TableNameDict["3NA"], [Pmds.Fuse3NA.ShortCircuitBreakingCapacityIcuIec60269.Key], "3NA3820", ["120"]);
        }
    }

    /// <summary>
    /// Creates the table and the columns where they are missing, then writes the row.
    /// </summary>
    private static void Upsert(SqliteConnection connection, string table, string[] columns, string mlfb, string[] values)
    {
        Execute(connection, $"CREATE TABLE IF NOT EXISTS '{table}' (MLFB TEXT PRIMARY KEY)");
        var present = new HashSet<string>();
        using (var info = connection.CreateCommand())
        {
            info.CommandText = $"PRAGMA table_info('{table}')";
            using var reader = info.ExecuteReader();
            while (reader.Read()) present.Add(reader.GetString(1));
        }
        foreach (var column in columns.Where(c => !present.Contains(c)))
        {
            Execute(connection, $"ALTER TABLE '{table}' ADD COLUMN {column} TEXT NOT NULL DEFAULT ''");
        }
        long rows;
        using (var count = connection.CreateCommand())
        {
            count.CommandText = $"SELECT COUNT(*) FROM '{table}' WHERE MLFB = $mlfb";
            count.Parameters.AddWithValue("$mlfb", mlfb);
            rows = (long)count.ExecuteScalar()!;
        }
        if (rows == 0)
        {
            // A new row writes the table's other columns empty, as every PMD column is NOT NULL.
            var empty = present.Where(c => c != "MLFB" && !columns.Contains(c)).ToArray();
            values = [.. values, .. empty.Select(_ => "")];
            columns = [.. columns, .. empty];
        }
        using var write = connection.CreateCommand();
        write.CommandText = rows > 0
            ? $"UPDATE '{table}' SET {string.Join(", ", columns.Select((c, i) => $"{c} = $p{i}"))} WHERE MLFB = $mlfb"
            : $"INSERT INTO '{table}' (MLFB, {string.Join(", ", columns)}) VALUES ($mlfb, {string.Join(", ", columns.Select((_, i) => $"$p{i}"))})";
        write.Parameters.AddWithValue("$mlfb", mlfb);
        for (var i = 0; i < values.Length; i++) write.Parameters.AddWithValue($"$p{i}", values[i]);
        write.ExecuteNonQuery();
    }

    private static void Execute(SqliteConnection connection, string sql)
    {
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// With the template's poles left at Six, a three-phase drive of the table is tested three-pole with its
    /// three-phase line current, and a single-phase drive one-pole with its single-phase line current.
    /// </summary>
    [Theory]
    [InlineData(ThreePhaseDrive, Poles.Three, 400, 5.3)]
    [InlineData(SinglePhaseDrive, Poles.One, 400, 7.1)]
    public void Sinamics_protection_cases_take_the_poles_and_line_current_of_the_drive_phases(string drive, Poles poles, int voltage, double current)
    {
        WriteRows();
        var template = new SinamicsProtectionFilterInputArgs { Poles = Poles.Six, Voltage = new IecNetVoltage(0), ConnectionType = ConnectionType.ScrewTerminal };
        var drives = new Dictionary<string, IList<string>> { ["^" + drive + "$"] = ["3NA3805"] };

        var cases = new IecSinamicsProtection3NAFilterTest().CreateTestData(template, null, null, ref drives, null, out _, out _);

        var args = Assert.IsType<SinamicsProtectionFilterInputArgs>(Assert.Single(cases).InputArgs);
        Assert.Equal(drive, args.SinamicsMlfb);
        Assert.Equal(poles, args.Poles);
        Assert.Equal(voltage, (int)args.Voltage!);
        Assert.Equal(current, args.RatedCurrent);
    }

    /// <summary>
    /// A 50 A fuse that breaks 120 kA meets a 40 A three-phase drive feeder with 55 kA of short-circuit current.
    /// </summary>
    [Fact]
    public void Sinamics_3NA_check_accepts_a_fuse_whose_breaking_capacity_covers_the_short_circuit_current()
    {
        WriteRows();
        var test = new IecSinamicsProtection3NAFilterTest();
        test.CreateTestData(new SinamicsProtectionFilterInputArgs { Voltage = new IecNetVoltage(400) }, out _, out _);
        var args = new SinamicsProtectionFilterInputArgs
        {
            SinamicsMlfb = ThreePhaseDrive, SinamicsVoltage = 400, SinamicsFrequency = 50, SinamicsAltitude = 1000, SinamicsTemperature = 40,
            AirTemperatureLoad = 40, ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA, Standard = NetStandard.IEC,
            Voltage = new IecNetVoltage(400), Poles = Poles.Three, Ikmax3Pole = 55000, Ikmax1Pole = 27500, RatedCurrent = 40,
            TemperatureInsidePanel = 40, InstallationAltitude = 1000, Frequency = 50,
        };

        var verdict = test.HasExpectedDeviceProperties(args, new Base3NAFilterResult("3NA3820", 40), null, ["3NA3820"]);

        Assert.Equal(DeviceFilterTestResult.DeviceIsExpectedAndOk, verdict);
    }

    /// <summary>
    /// A three-pole SITOP on a three-phase supply is an expected case, and a three-pole 5SY of 10 kA that the
    /// SITOP lists meets a 10 kA short-circuit current; a one-pole SITOP on one phase takes a one-pole 5SY of 6 kA
    /// at 5 kA of single-pole short-circuit current.
    /// </summary>
    [Theory]
    [InlineData(ThreePoleSitop, Poles.Three, "5SY43067", 3, 400, 10)]
    [InlineData(OnePoleSitop, Poles.One, "5SY41037", 1, 230, 6)]
    public void Sitop_5SY_check_accepts_a_listed_breaker_that_fits_the_sitop_and_its_supply(string sitop, Poles poles, string breaker, int breakerPoles, int breakerVoltage, int breakingCapacity)
    {
        WriteRows();
        var args = new SitopProtectionFilterInputArgs
        {
            SitopMlfb = sitop, Voltage = new IecNetVoltage(400), Poles = poles, RatedCurrent = 5, Ikmax3Pole = 10000,
            Ikmax1Pole = 5000, TemperatureInsidePanel = 40, Standard = NetStandard.IEC,
        };
        var result = new Base5SYFilterResult(breaker, 40, poles)
        {
            Voltage = breakerVoltage, BreakingCapacityIcuIec60947 = breakingCapacity, RatedCurrent = 6, NumberOfPoles = breakerPoles,
            AmbientTemperatureMax = 55,
        };

        var verdict = new IecSitopProtection5SYFilterTest().HasExpectedDeviceProperties(args, result, null, null);

        Assert.Equal(DeviceFilterTestResult.DeviceIsExpectedAndOk, verdict);
    }

    /// <summary>
    /// A 5SY of 10 kA meets 10 kA of short-circuit current; a three-pole request for a user load takes a three-pole
    /// device and not a two-pole one, a one-pole request a one-pole device.
    /// </summary>
    [Theory]
    [InlineData(Poles.Three, 3, DeviceFilterTestResult.DeviceIsExpectedAndOk)]
    [InlineData(Poles.Three, 2, DeviceFilterTestResult.DeviceIsExpectedAndNotOk)]
    [InlineData(Poles.One, 1, DeviceFilterTestResult.DeviceIsExpectedAndOk)]
    public void User_load_5SY_check_accepts_a_breaker_with_the_requested_poles_and_enough_breaking_capacity(Poles poles, int devicePoles, DeviceFilterTestResult expected)
    {
        WriteRows();
        var args = new FeederDeviceFilterInputArgs
        {
            Voltage = new IecNetVoltage(400), Poles = poles, RatedCurrent = 10, Ikmax3Pole = 10000, Ikmax1Pole = 5000,
            TrippingClass = TrippingCharacteristicClass.C, TemperatureInsidePanel = 40, Standard = NetStandard.IEC,
        };
        var result = new Base5SYFilterResult("5SY63107", 40, poles)
        {
            Voltage = 400, BreakingCapacityIcuIec60947 = 10, RatedCurrent = 10, NumberOfPoles = devicePoles,
            TripClass = TrippingCharacteristicClass.C, AmbientTemperatureMax = 55,
        };

        var verdict = new IecUserLoad5SYFilterTest().HasExpectedDeviceProperties(args, result, null, null);

        Assert.Equal(expected, verdict);
    }
}
