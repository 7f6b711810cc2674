/*
 * Seeds the curve library's database with one trip curve row. It reads that row back through the
 * resource helper and CurveData, and then checks that signature validation rejects the seeded
 * curve. WriteCurveDatabase is internal and runs behind a static lock and flag, so each test calls
 * it first.
 */
using System.Text.Json;
using Siemens.Dalrilin.CurveDataLib.Common;
using Siemens.Dalrilin.CurveDataLib.Database;
using Siemens.Dalrilin.CurveDataLib.Model;
using Siemens.Dalrilin.CurveDataLib.Security;
using Xunit;

namespace Dalrilin.Tests;

/// <summary>
/// Writes the rows it needs into CurveData.db at the place the library reads it from
/// (Resources beside the library assembly), using the library's own schema.
/// </summary>
public class CurveDataTests
{
    private const string Protector = "3RV2011-1JA10";
    private const string TripFile = Protector + "_AK_uT.txt";

    private static readonly object DbLock = new();
    private static bool written;

    internal static void WriteCurveDatabase()
    {
        lock (DbLock)
        {
            // The directory is created on every call, before the flag is checked.
            var path = DatabaseHelper.GetDBPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            if (written) return;
            // Deleting any earlier file leaves the new database with only the row inserted below.
            File.Delete(path);
            written = true;

            var header = new CurveFileHeader { FileName = TripFile, OriginalFileName = "trip.csv", Mlfb_CircuitBreaker = Protector };
            var data = new CurveFileData { Points = new DataPoints { Ex = [10, 20, 50, 100], Ey = [1000, 120, 8, 0.01] } };
            using var db = new CurveDatabaseRelational();
            db.Initialize(path, isReadonly: false);
            db.CreateTables();
            db.Insert([
                new CurveSqlEntryModel
                {
                    TypeVoltage = "AK_uT", Protector = Protector, FileName = TripFile, OriginalFileName = "trip.csv",
                    HeaderJson = JsonSerializer.Serialize(header), DataJson = JsonSerializer.Serialize(data)
                }
            ]);
        }
    }

    [Fact]
    public void Trip_curve_of_a_protector_is_looked_up_in_the_curve_database()
    {
        WriteCurveDatabase();

        // Exactly one AK_uT file must be listed, the seeded one, and its name must match both the
        // protector and the AK_uT file pattern.
        var fileName = CurveDataLibResourceHelper.GetAllTxtFilesByType("AK_uT").Keys.Single();
        Assert.True(CurvesFilenameMatchHelper.IsMatchWithProtector(fileName, Protector));
        Assert.True(CurvesFilenameMatchHelper.Is_Valid_AK_uT_File(fileName));

        // CurveData loads the curve by file name from the same database.
        var curve = new CurveData(fileName);

        Assert.True(curve.IsOk);
        Assert.Equal(Protector, curve.Model.Header.Mlfb_CircuitBreaker);
        // Among the Y values 1000, 120, 8 and 0.01, the one closest to 100 is 120, which sits at X
        // = 20.
        Assert.Equal(20, curve.Get_X_Value_At_Closest_Y_Value(100));
    }

    [Fact]
    public void Curve_without_a_valid_signature_is_rejected()
    {
        WriteCurveDatabase();
        var curve = new CurveData(TripFile);

        // The seeded header never set CurveFileHash, so that value is rejected. A made-up Base64
        // string is rejected as well.
        Assert.False(CurveFileHashHelper.IsCurveDataValid(curve.Model, curve.Model.Header.CurveFileHash));
        Assert.False(CurveFileHashHelper.IsCurveDataValid(curve.Model, Convert.ToBase64String(new byte[128])));
    }
}
