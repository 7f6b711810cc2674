/*
 * Holds idle SQLite connections and hands them out to contexts. A connection is matched by its
 * path, read-only flag and ingredient. Subclasses decide how a connection is opened and how an
 * extra connection is logged. GetConnection removes a matching idle connection or opens a new one.
 * ReleaseConnection returns a regular connection to the idle list and closes an extra one. Dispose
 * closes the idle connections and marks the pool finalized, so later releases close connections
 * directly and later requests throw.
 */
using Microsoft.Data.Sqlite;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Database.Infrastructure.DbContext;

/// <inheritdoc />
public abstract class SqliteConnectionPoolBase : ISqliteConnectionPool, IDisposable
{
    /// <summary>
    /// Because this lock is static, all pool instances of every subclass serialize on the same
    /// object.
    /// </summary>
    private static readonly object _locker = new();

    /// <summary>
    /// This limit counts regular connections ever created, not connections currently open.
    /// </summary>
    protected const int _poolSize = 10;

    private bool Finalized { get; set; }

    /// <summary>
    /// The counter is never decremented, so once it reaches the limit every new connection is an
    /// extra one.
    /// </summary>
    private int CountOfCreatedConnections { get; set; }

    protected int MaxCreatedConnections => _poolSize;

    /// <summary>
    /// The list holds only idle connections; a connection leaves it while it is in use.
    /// </summary>
    protected List<SqliteConnection> ConnectionPool { get; set; }

    protected List<SqliteConnection> AdditionalConnections { get; set; }

    /// <summary>
    /// The arguments are recorded per connection so that later requests reuse only a connection
    /// opened with identical settings.
    /// </summary>
    private readonly Dictionary<SqliteConnection, (string DbPath, bool ReadOnly, string MainIngredient)> _connectionArgs = new();

    protected SqliteConnectionPoolBase()
    {
        this.ConnectionPool = new(_poolSize);
        this.AdditionalConnections = new();
    }

    /// <inheritdoc />
    public SqliteConnection GetConnection(string dbPath, bool readOnly, string mainIngredient, ISizerLogger logger)
    {
        // The finalized flag is checked before taking the lock.
        if (Finalized)
        {
            throw new Exception("Connection pool was finalized.");
        }

        lock (_locker)
        {
            // When no idle connection opened with this caller's path, mode and ingredient is
            // available, a new one is opened with them.
            var index = ConnectionPool.FindIndex(c => _connectionArgs.TryGetValue(c, out var args) && args == (dbPath, readOnly, mainIngredient));
            if (index < 0)
            {
                var connection = CreateAndOpenConnection(dbPath, readOnly, mainIngredient);
                _connectionArgs[connection] = (dbPath, readOnly, mainIngredient);

                // For example, after 10 regular connections exist, an 11th request that finds no
                // idle match opens an extra connection, and that connection is closed when it is
                // released.
                if (CountOfCreatedConnections == MaxCreatedConnections)
                {
                    AdditionalConnections.Add(connection);
                    LogAdditionalConnection(logger);
                    return connection;
                }

                CountOfCreatedConnections++;
                return connection;
            }

            // A reused connection was opened with the same path, mode and key as this call asks
            // for.
            var connectionFromPool = ConnectionPool[index];

            ConnectionPool.RemoveAt(index);

            return connectionFromPool;
        }

    }

    /// <inheritdoc />
    public void ReleaseConnection(SqliteConnection connection)
    {
        if (Finalized)
        {
            CloseAndDisposeConnection(connection);
            return;
        }

        lock (_locker)
        {
            if (AdditionalConnections.Contains(connection))
            {
                AdditionalConnections.Remove(connection);
                _connectionArgs.Remove(connection);
                CloseAndDisposeConnection(connection);
                return;
            }

            // Every connection that is not an extra one goes back to the idle list, and its
            // recorded arguments stay, so later matching still works.
            ConnectionPool.Add(connection);
        }
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // Only idle connections are closed here. Connections still in use are closed when they are
        // released, because Finalized is then true.
        lock (_locker)
        {
            foreach (var connection in ConnectionPool)
            {
                CloseAndDisposeConnection(connection);
            }

            Finalized = true;
        }
    }

    protected abstract SqliteConnection CreateAndOpenConnection(string dbPath, bool readOnly, string mainIngredient);

#pragma warning disable CA1054
    protected abstract void LogAdditionalConnection(ISizerLogger logger);
#pragma warning restore CA1054

    /// <summary>
    /// Connections that are already closed are only disposed.
    /// </summary>
    private static void CloseAndDisposeConnection(SqliteConnection connection)
    {
        if (connection.State != System.Data.ConnectionState.Closed)
        {
            connection.Close();
        }

        connection.Dispose();
    }
}
