/*
 * Exercises the product-database helpers and the context. First come order-number pattern matching
 * and option matching. Then a SQLite file is opened through one shared connection pool: first
 * read-only, then for writing, then read back. Reusing one pool across contexts lets the last step
 * check that a disposed context returns its connection.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.Compare.OrderNumberPattern;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;
using Xunit;

namespace Shared.Tests;

public class ProductDatabaseTests
{
    [Fact]
    public void OrderNumberLongerThanItsPattern_GivesALikePattern()
    {
        var patterns = new OrderNumberPattern();
        patterns.AddData("1F", "XX__");

        // The pattern for 1F keeps two characters and turns the next two into underscores. The
        // characters past the pattern's four are kept as they stand, so 1FK7012 gives 1F__012.
        Assert.Equal("1F__012", patterns.CreateLikePattern("1FK7012"));
    }

    [Fact]
    public void OrderNumberListMatch_WithANullClientList_IsFalse()
    {
        // A null client list gives false in both the dot and the question-mark variants.
        Assert.False(SizerDbFunctions.MatchOrderNumberListWithDot(null, "6SL3100-0BE21-6AB0"));
        Assert.False(SizerDbFunctions.MatchOrderNumberListWithQuestionMark(null, "6SL3100-0BE21-6AB0"));
    }

    [Fact]
    public void ShortOptionMatch_ComparesWholeOptionCodes()
    {
        // Options are compared as whole codes: MM13 must not match M1 just because it starts with
        // it, while M1 among "M1 G15" does.
        Assert.False(OrderNumberOperations.MatchShortOptionsExtended("MM13", "M1 *", null));
        Assert.True(OrderNumberOperations.MatchShortOptionsExtended("M1 G15", "M1 *", null));
    }

    [Fact]
    public async Task ProductDatabase_ReadOnlyThenWrite_AndAsyncDispose()
    {
        var path = Path.Combine(Path.GetTempPath(), $"sizer-{Guid.NewGuid():N}.db");
        try
        {
            using var pool = new SqliteConnectionPool();
            // A reader first, then a writer from the same pool: the writer must be able to write.
            using (var reader = new SizerContext(path, true, null, null, pool))
            {
                reader.Database.GetDbConnection();
            }

            using (var writer = new SizerContext(path, false, null, null, pool))
            {
                writer.Database.EnsureCreated();
                // A curve without points is stored as an empty text and must read back.
                writer.MotorCurves.Add(new MotorCurveDb
                {
                    Id = 1, CharacteristicId = "K1", MaxCurveShiftFactor = 1, ReferenceVoltage = 400,
                    VoltageLimitCurve = new CurveDataDb<CurvePoint2DDb> { CurvePoints = new List<CurvePoint2DDb>() }
                });
                writer.SaveChanges();
            }

            var first = new SizerContext(path, true, null, null, pool);
            // The curve stored with no points must read back as an empty collection; Assert.Empty
            // would fail on null.
            Assert.Empty(first.MotorCurves.AsNoTracking().Single().VoltageLimitCurve!.CurvePoints);
            // The connection is kept so it can be compared with the one the next context gets from
            // the pool.
            var connection = first.Database.GetDbConnection();
            // An asynchronous dispose hands the connection back to the pool like Dispose does.
            await first.DisposeAsync();
            using var second = new SizerContext(path, true, null, null, pool);
            // The same instance shows that the pool gave out the connection that DisposeAsync
            // handed back.
            Assert.Same(connection, second.Database.GetDbConnection());
        }
        finally
        {
            // Clearing the SQLite pools closes the pooled connections so that the file can be
            // deleted.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(path);
        }
    }
}
