/*
 * Wraps one DbConnection borrowed from a DatabasePoolEntry, together with that entry's settings.
 * Dispose does not close the connection; it hands the wrapper back to the entry. GetOpenConnection
 * opens the connection lazily, reopening it when it is closed or broken, and reports open failures
 * with the connection id.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Bravaza.CSharpV8.Database.Core;

public sealed class DatabasePoolConnection : IDisposable
{
    private readonly DatabasePoolEntry _databasePoolEntry;

    public string Id { get; }
    public string Provider { get; }
    public string ConnectionString { get; }
    public bool InMemory { get; }
    public bool EnableCache { get; }
    public DbConnection DbConnection { get; }

    public object? Origin { get; }

    public DatabasePoolConnection(DatabasePoolEntry databasePoolEntry, DbConnection connection, string id, string provider, string connectionString, bool inMemory,
        bool enableCache, object? origin)
    {
        _databasePoolEntry = databasePoolEntry;
        DbConnection = connection;
        Id = id;
        Provider = provider;
        ConnectionString = connectionString;
        InMemory = inMemory;
        EnableCache = enableCache;
        Origin = origin;
    }

    public void Dispose()
    {
        _databasePoolEntry?.Return(this);
    }

    public DbConnection GetOpenConnection()
    {
        var state = DbConnection.State;
        
        // Open, Connecting, Executing and Fetching states are returned unchanged.
        if (state is ConnectionState.Closed or ConnectionState.Broken)
        {
            try
            {
                if (state == ConnectionState.Broken)
                {
                    // A broken connection is closed first so that Open starts from the Closed
                    // state.
                    DbConnection.Close();
                }

                DbConnection.Open();
            }
            catch (DbException e)
            {
                // The message names the connection id and keeps the DbException as the inner
                // exception.
                throw new DatabaseException($"failed to open database connection {Id}: {e.Message}", e);
            }
        }

        return DbConnection;
    }
}
