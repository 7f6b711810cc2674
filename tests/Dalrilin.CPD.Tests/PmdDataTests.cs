using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.PmdDataLib.Database;
using Xunit;

namespace Dalrilin.CPD.Tests;

/// <summary>
/// Writes the PMD rows it needs into PmdData.db where the library reads it (Resources beside the library assembly),
/// with the tables the library's own PmdDatabaseRelational creates. The integrity check of the shipped database
/// (a fixed file hash, checked once per process before the first open) can't pass on a database the test writes:
/// the tests start behind it through the library's switch PmdDatabaseRelational.IsHashCheckedDisabled.
/// </summary>
public class PmdDataTests
{
    private static readonly object DbLock = new();
    private static bool written;

    internal static readonly string[] Breakers = ["3RV2011-1AA10", "3RV2011-1CA10", "3RV2021-4AA10"];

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
            // The breaker table holds the columns that the device selection tests read as well.
            var columns = DeviceSelectionTests.BreakerColumns;
            db.CreateTable(DatabaseHelper.TableNameDict["3RV"], columns, columns.Select(_ => "TEXT").ToList());
            db.Insert(DatabaseHelper.TableNameDict["3RV"], Breakers.Select((mlfb, i) => new PmdSqlEntryModel
            {
                Mlfb = mlfb,
                PmdValuesByKey = columns.Select((key, c) => (key, c switch { 0 => new[] { "1.6", "4", "16" }[i], 1 => "3", _ => "" })).ToList()
            }).ToList());
            DeviceSelectionTests.WriteDeviceTables(db);
        }
    }

    [Fact]
    public void Pmd_query_finds_the_breakers_of_a_pattern_and_reads_their_rated_current()
    {
        WritePmdDatabase();

        var mlfbs = PmdHelper.GetPmdMlfbs("^3RV2011").OrderBy(m => m).ToList();

        Assert.Equal(["3RV2011-1AA10", "3RV2011-1CA10"], mlfbs);
        Assert.Equal(4.0, PmdHelper.GetPmdValue("3RV2011-1CA10", Pmds.Breaker3RV.RatedCurrent).DoubleValue);
        Assert.Equal(3, PmdHelper.GetPmdValue("3RV2021-4AA10", Pmds.Breaker3RV.NumberOfPoles).IntValue);
        Assert.Null(PmdHelper.GetPmdValue("3RV2031-4AA10", Pmds.Breaker3RV.RatedCurrent));
    }

    [Fact]
    public void Pmd_query_reads_the_handle_type_of_a_3LD_switch_from_its_catalogue_column()
    {
        PmdDatabaseRelational.IsHashCheckedDisabled = true;
        var path = Path.Combine(Path.GetTempPath(), $"Pmd3LD_{Guid.NewGuid():N}.db");
        try
        {
            using var db = new PmdDatabaseRelational();
            db.Initialize(path, isReadonly: false);
            // The catalogue names each column by its PMD code, as for the switch type beside it.
            string[] columns = [Pmds.Switch3LD.TypeOfSwitch.Key, "PMD_ABR170_001_000"];
            db.CreateTable(DatabaseHelper.TableNameDict["3LD"], columns, ["TEXT", "TEXT"]);
            db.Insert(DatabaseHelper.TableNameDict["3LD"],
                [new PmdSqlEntryModel { Mlfb = "3LD2003-0TK51", PmdValuesByKey = [(columns[0], "Frontbefestigt"), (columns[1], "Drehantrieb, schwarz")] }]);

            var handle = PmdHelper.GetPmdValue("3LD2003-0TK51", Pmds.Switch3LD.TypeOfHandle, db);

            Assert.Equal(Siemens.Dalrilin.CPD.Common.TypeOfHandle3LD.RotaryBlack, handle.EnumValue);
        }
        finally
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(path);
        }
    }
}
