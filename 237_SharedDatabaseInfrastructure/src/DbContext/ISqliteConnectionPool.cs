/*
 * Hands out SqliteConnections for a database path and readOnly flag, takes them back through
 * ReleaseConnection, and is itself disposable.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Siemens.Sizer.Logging.Interfaces;
using System;

namespace Shared.Database.Infrastructure.DbContext
{
    public interface ISqliteConnectionPool : IDisposable
    {
        SqliteConnection GetConnection(string dbPath, bool readOnly, string mainIngredient, ISizerLogger logger);

        void ReleaseConnection(SqliteConnection connection);
    }
}
