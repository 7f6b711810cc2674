/*
 * Creates SQLite connections, either straight to a file or to a shared in-memory copy of a file
 * database. CreateConnection rewrites read-only data sources into immutable file URIs before
 * anything else. For in-memory use, the first request per connection string copies the file into a
 * uniquely named shared-cache memory database and keeps that connection open in a dictionary, and
 * each caller gets a new connection string that points at it. ClearAllPools disposes those kept
 * connections and empties the dictionary, so a later request makes a fresh copy from disk.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

using Microsoft.Data.Sqlite;

namespace Bravaza.CSharpV8.Database.Core;

public sealed class SqliteConnectionFactory
{
    /// <summary>
    /// Keyed by the connection string after the read-only rewrite, so the same file opened
    /// read-only and read-write gets two separate memory copies.
    /// </summary>
    readonly ConcurrentDictionary<string, Lazy<SqliteConnection>> _inMemoryConnections
        = new();

    public void ClearAllPools()
    {
        lock (_inMemoryConnections)
        {
            foreach (var lazy in _inMemoryConnections.Values)
            {
                // Skips entries whose factory never ran or failed, so no open connection is
                // created only to be disposed.
                if (lazy.IsValueCreated)
                    lazy.Value.Dispose();
            }

            _inMemoryConnections.Clear();
            SqliteConnection.ClearAllPools();
        }
    }

    /// <summary>
    /// Experimental for now
    /// </summary>
    public SqliteConnection CreateConnection(string connectionString, bool inMemory)
    {
        SqliteConnection conn;

        var sb = new SqliteConnectionStringBuilder(connectionString);

        // Read-only file databases are opened through an immutable file URI
        if (sb.Mode == SqliteOpenMode.ReadOnly)
        {
            sb.DataSource = BuildImmutableFileUri(sb.DataSource);
            connectionString = sb.ToString();
        }

        if (inMemory)
        {
            lock (_inMemoryConnections)
            {
                // The lock together with Lazy ensures that only one backup per connection string
                // runs at a time and that a successful one is kept. The cached connection stays open to keep the shared memory database
                // alive. The caller receives a new, unopened connection to it and owns that
                // connection.
                conn = new SqliteConnection(_inMemoryConnections
                    .GetOrAdd(connectionString,
                        x => new Lazy<SqliteConnection>(() => OpenSharedInMemoryDatabase(x), LazyThreadSafetyMode.PublicationOnly)
                    ).Value.ConnectionString);
            }
        }
        else
        {
            conn = new SqliteConnection(connectionString);
        }

        return conn;
    }

    /// <summary>
    /// Builds a connection string from a path, so readOnly true takes the immutable URI branch of
    /// CreateConnection.
    /// </summary>
    public SqliteConnection CreateConnectionFromFile(string file, bool readOnly, bool inMemory = false)
    {
        var mode = readOnly ? SqliteOpenMode.ReadOnly : SqliteOpenMode.ReadWriteCreate;

        var connectionString = new SqliteConnectionStringBuilder
        {
            DataSource = file,
            Mode = mode
        };

        return CreateConnection(connectionString.ToString(), inMemory);
    }

    static SqliteConnection OpenSharedInMemoryDatabase(string connectionString)
    {
        // A fresh GUID name keeps each memory copy apart from every other one in the process
        // sharing the cache.
        var uri = Guid.NewGuid().ToString();

        var builder = new SqliteConnectionStringBuilder(connectionString);

        var sb = new SqliteConnectionStringBuilder
        {
            DataSource = uri,
            Mode = SqliteOpenMode.Memory,
            Cache = SqliteCacheMode.Shared
        };

        // The password is carried over only when one is set, so the memory database is opened the
        // same way as the file.
        if (!string.IsNullOrEmpty(builder.Password))
        {
            sb.Password = builder.Password;
        }

        var inMemoryConnection = new SqliteConnection(sb.ToString());

        try
        {
            // Must be opened before the backup because it is the backup target, and it stays open
            // after return since the shared memory database lasts only while a connection to it is
            // open.
            inMemoryConnection.Open();

            // copy disk → memory
            using (var disk = new SqliteConnection(connectionString))
            {
                disk.Open();
                disk.BackupDatabase(inMemoryConnection);
            }

            // Release pooled connections, including keyed ones
            SqliteConnection.ClearAllPools();
        }
        catch
        {
            // Disposing here frees the half-filled memory database; rethrowing lets a later call
            // run the factory again, because PublicationOnly does not cache exceptions.
            inMemoryConnection.Dispose();
            SqliteConnection.ClearAllPools();
            throw;
        }

        return inMemoryConnection;
    }

    static string BuildImmutableFileUri(string file) => PathToFileUrl(file) + "?immutable=1";

    static string PathToFileUrl(string path)
    {
        var sb = new StringBuilder();
        var fullPath = Path.GetFullPath(path ?? "");

        if (OperatingSystem.IsWindows())
        {
            fullPath = fullPath.Replace('\\', '/');
        }

        // After the slash swap, a Windows UNC path such as \\host\share starts with two slashes.
        var isLocalNetworkPath = fullPath.StartsWith("//", StringComparison.Ordinal);

        // One rune needs at most 4 UTF-8 bytes, so 8 always fits.
        Span<byte> utf8 = stackalloc byte[8]; // Should be at most 4 bytes

        foreach (var rune in fullPath.EnumerateRunes())
        {
            var v = rune.Value;

            // ASCII unreserved
            if ((v >= 'A' && v <= 'Z') ||
                (v >= 'a' && v <= 'z') ||
                (v >= '0' && v <= '9') ||
                v == '-' || v == '_' || v == '.' || v == '~' ||

                // sub-delims "safe" for file URIs
                v == '!' || v == '$' || v == '&' || v == '\'' ||
                v == '(' || v == ')' || v == '*' || v == '+' ||
                v == ',' || v == '/' ||

                // platform path punctuation
                v == ':' || v == ';' || v == '=' || v == '@')
            {
                sb.Append((char)rune.Value);
                continue;
            }

            if (rune.Value == '%') // Safeguard
            {
                sb.Append("%25");
                continue;
            }

            // Each byte of a rune outside the allowed set becomes its own %XX escape, so "é" gives
            // "%C3%A9".
            var count = rune.EncodeToUtf8(utf8);

            for (int i = 0; i < count; i++)
                sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "%{0:X2}", utf8[i]);
        }

        if (isLocalNetworkPath)
        {
            return "file://" + sb; // file:////host/share/...
        }
        if (fullPath.StartsWith('/'))
        {
            return "file://" + sb; // file:///path/to/...
        }

        // A drive path such as "C:/x" has no leading slash, so three are added.
        return "file:///" + sb; // Windows: file:///C:/...
    }
}
