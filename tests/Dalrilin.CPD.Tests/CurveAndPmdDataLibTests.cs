/*
 * Checks three data-library helpers. It covers filename matching on limiter names, reading back
 * every row of a freshly created curve database, and PmdValue's test that a value differs from
 * every item of a list.
 */
using Siemens.Dalrilin.CurveDataLib.Common;
using Siemens.Dalrilin.CurveDataLib.Database;
using Siemens.Dalrilin.PmdDataLib.Common;
using Xunit;

namespace Dalrilin.CPD.Tests;

public class CurveAndPmdDataLibTests
{
    [Fact]
    public void A_limiter_does_not_match_the_file_of_a_longer_named_limiter()
    {
        Assert.True(CurvesFilenameMatchHelper.IsMatchWithLimiter("3RV2011_LIMITER_B1_400V_AK_uT.txt", "B1"));
        // B1 is a prefix of B12, yet only a file carrying exactly the limiter name B1 matches.
        Assert.False(CurvesFilenameMatchHelper.IsMatchWithLimiter("3RV2011_LIMITER_B12_400V_AK_uT.txt", "B1"));
    }

    [Fact]
    public void All_entries_read_back_with_their_type_header_and_data()
    {
        using var db = new CurveDatabaseRelational();
        // Creates tables, inserts one row and reads it back, all in the same database that
        // ":memory:" names.
        db.Initialize(":memory:", isReadonly: false);
        db.CreateTables();
        db.Insert([new CurveSqlEntryModel { TypeVoltage = "AK_uT", Protector = "P", FileName = "P_AK_uT.txt", OriginalFileName = "p.csv", HeaderJson = "{}", DataJson = "[1]" }]);

        var entry = Assert.Single(db.ReadAllEntries());

        Assert.Equal("AK_uT", entry.TypeVoltage);
        Assert.Equal("{}", entry.HeaderJson);
        Assert.Equal("[1]", entry.DataJson);
    }

    [Fact]
    public void Not_equal_to_a_list_is_false_when_any_element_equals_the_value()
    {
        // A equals the first element, so the result is false. C equals neither element, so the
        // result is true.
        Assert.False(new PmdValue("A").IsNotEqualDisjunction([new PmdValue("A"), new PmdValue("B")]));
        Assert.True(new PmdValue("C").IsNotEqualDisjunction([new PmdValue("A"), new PmdValue("B")]));
    }
}
