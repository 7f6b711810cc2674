/*
 * Supplies a DbContext of type T; the out parameter makes providers covariant.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Sqlite;

namespace Shared.Database.Infrastructure.DbContext
{
    public interface IDbContextProvider<out T> where T : Microsoft.EntityFrameworkCore.DbContext
    {
        T GetDbContext();
    }
}
