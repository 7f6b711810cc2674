using Microsoft.Data.Sqlite;
using Shared.Database.Infrastructure.Compare;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Database.Infrastructure.DbContext;

/// <inheritdoc />
public class SqliteConnectionPool : SqliteConnectionPoolBase
{
    /// <inheritdoc />
    protected override SqliteConnection CreateAndOpenConnection(string dbPath, bool readOnly, string mainIngredient)
    {
        // The connection string names only the data source.
        var connection = new SqliteConnection(
            new SqliteConnectionStringBuilder
            {
                DataSource = dbPath
            }.ConnectionString
        );

        connection.Open();

        // Functions are registered once per physical connection, so pooled reuse does not repeat
        // this step.
        connection.RegisterSqLiteFunctions();

        using (var command = connection.CreateCommand())
        {
            // With query_only set, a read-only connection rejects any statement that would modify
            // the database.
            command.CommandText = readOnly ? "PRAGMA query_only = TRUE;" : "PRAGMA query_only = FALSE;";
            command.ExecuteNonQuery();

            // case_sensitive_like makes LIKE comparisons respect letter case, for example 'A%' no
            // longer matches 'abc'.
            command.CommandText = "PRAGMA case_sensitive_like=ON;";
            command.ExecuteNonQuery();
        }

        if (!readOnly)
        {
            using var command = connection.CreateCommand();
            // Write connections turn off fsync waits and the rollback journal.
            command.CommandText = "PRAGMA synchronous=OFF; PRAGMA journal_mode=OFF;";
            command.ExecuteNonQuery();
        }

        return connection;
    }

#pragma warning disable CA1062
    /// <inheritdoc />
    protected override void LogAdditionalConnection(ISizerLogger logger)
    {
        // The count already includes the connection just added, so the first extra connection logs
        // 1.
        logger?.Debug("SqliteConnectionPool: Additional Connection was opened. The number is " +
            this.AdditionalConnections.Count);
    }
#pragma warning restore CA1062
}
