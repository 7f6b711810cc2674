/*
 * Collects database entries and turns them into a DatabasePool, building one DatabasePoolEntry per
 * entry that shares the given connection factory. Adding an id twice keeps the last entry. Build
 * empties the builder afterwards, so it can be reused.
 */
using System.Collections.Generic;
using System.Linq;

namespace Bravaza.CSharpV8.Database.Core;

public sealed class DatabasePoolBuilder
{
    private Dictionary<string, DatabaseEntry> _databaseEntries;

    public DatabasePoolBuilder()
    {
        _databaseEntries = [];
    }

    public DatabasePoolBuilder AddDatabase(string databaseId, DatabaseEntry databaseEntry)
    {
        _databaseEntries[databaseId] = databaseEntry;
        
        return this;
    }

    public DatabasePool Build(ConnectionFactory connectionFactory)
    {
        // The pool is keyed by each entry's own Id, not the id given to AddDatabase. Two entries
        // with the same Id make ToDictionary throw.
        var databasePoolEntries = _databaseEntries
            .Select(x => new DatabasePoolEntry(
                x.Value.Id, x.Value.Provider, x.Value.ConnectionString, x.Value.InMemory, x.Value.EnableCache, x.Value.PoolSize, connectionFactory))
            .ToDictionary(x => x.Id, x => x);

        var databasePool = new DatabasePool(connectionFactory, databasePoolEntries);
        
        _databaseEntries = [];
        
        return databasePool;
    }
}
