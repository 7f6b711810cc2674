using Microsoft.Data.Sqlite;
using Shared.Database.Infrastructure.Compare;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Database.Infrastructure.DbContext;

/// <inheritdoc />
public class SqliteDtbeConnectionPool : SqliteConnectionPoolBase
{
    protected static readonly object _lockerForInstance = new();

    /// <inheritdoc />
    protected override SqliteConnection CreateAndOpenConnection(string dbPath, bool readOnly, string mainIngredient)
    {
        var connection = new SqliteConnection("Filename=" + dbPath);

        connection.Open();

        connection.RegisterSqLiteFunctions();

        using (var command = connection.CreateCommand())
        {
            // Only hex digit characters are kept and a null ingredient counts as empty. For
            // example, "ab-12" becomes the key "ab12".
            var hexKey = new string((mainIngredient ?? string.Empty).Where(Uri.IsHexDigit).ToArray());
            // The x'…' form passes a raw key. It must run first, before anything reads the
            // database.
            command.CommandText = $"PRAGMA key = \"x'{hexKey}'\"";
            command.ExecuteNonQuery();

            // The HMAC and page size settings must match those used when the file was encrypted,
            // or the pages cannot be read.
            command.CommandText = "PRAGMA cipher_use_hmac=OFF;";
            command.ExecuteNonQuery();

            command.CommandText = "PRAGMA cipher_page_size = 8192;";
            command.ExecuteNonQuery();

            // query_only makes read-only connections reject any statement that would modify the
            // database.
            command.CommandText = readOnly ? "PRAGMA query_only = TRUE;" : "PRAGMA query_only = FALSE;";
            command.ExecuteNonQuery();

            command.CommandText = "PRAGMA case_sensitive_like=ON;";
            command.ExecuteNonQuery();
        }

        if (!readOnly)
        {
            using var command = connection.CreateCommand();
            // Write connections skip fsync waits and the rollback journal.
            command.CommandText = "PRAGMA synchronous=OFF; PRAGMA journal_mode=OFF;";
            command.ExecuteNonQuery();
        }

        return connection;
    }

#pragma warning disable CA1062
    /// <inheritdoc />
    protected override void LogAdditionalConnection(ISizerLogger logger)
    {
        // The logged number includes the extra connection that was just added.
        logger?.Debug("SqliteDtbeConnectionPool: Additional Connection was opened. The number is " +
            this.AdditionalConnections.Count);
    }
#pragma warning restore CA1062
}
