/*
 * Creates a fresh SQLite file through a writing context and stores one auxiliary
 * current-consumption row. It then reads the row back through a read-only context on the same
 * pool, checking the enum, number and text columns and that an id was assigned.
 */
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;
using Xunit;

namespace Shared.Tests;

public class SizerContextTests
{
    [Fact]
    public void FreshFile_GetsSchema_AndReturnsWrittenRow()
    {
        var path = Path.Combine(Path.GetTempPath(), $"sizer-{Guid.NewGuid():N}.db");
        try
        {
            using (var pool = new SqliteConnectionPool())
            {
                using (var context = new SizerContext(path, false, null, null, pool))
                {
                    // EnsureCreated returns true only when it created the schema, which shows the
                    // file started without one.
                    Assert.True(context.Database.EnsureCreated());
                    context.MotorAuxCurrentConsumptions.Add(new MotorAuxCurrentConsumptionDb
                    {
                        OrderNumber = "1FK7022-5AK71", Type = AuxTypeDb.Brake, MaxCurrent = 0.3, ShortOptionsExcl = "Z01"
                    });
                    context.SaveChanges();
                }

                using (var context = new SizerContext(path, true, null, null, pool))
                {
                    var row = context.MotorAuxCurrentConsumptions.Single(x => x.OrderNumber == "1FK7022-5AK71");
                    Assert.Equal(AuxTypeDb.Brake, row.Type);
                    Assert.Equal(0.3, row.MaxCurrent);
                    Assert.Equal("Z01", row.ShortOptionsExcl);
                    // Id was never set on the new row, so a positive value shows that it was
                    // generated on save.
                    Assert.True(row.Id > 0);
                }
            }
        }
        finally
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(path);
        }
    }
}
