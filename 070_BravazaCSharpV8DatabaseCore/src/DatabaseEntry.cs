/*
 * Describes one configured database: id, provider name, connection string, and flags for activity,
 * in-memory use, caching and pool size. Properties are init-only, so an entry cannot change once
 * built; the parameterless constructor yields an active entry with empty strings and pool size
 * zero.
 */
namespace Bravaza.CSharpV8.Database.Core;

public sealed class DatabaseEntry
{
    public string Id { get; init; } = "";
    public string Provider { get; init; } = "";
    public string ConnectionString { get; init; } = "";
    public bool IsActive { get; init; } = true;
    public bool InMemory { get; init; } = false;
    public bool EnableCache { get; init; } = false;
    public int PoolSize { get; init; } = 0;

    public DatabaseEntry()
    {
    }

    public DatabaseEntry(
        string id,
        string provider,
        string connectionString,
        bool inMemory,
        bool enableCache,
        int poolSize,
        bool isActive
    )
    {
        this.Id = id;
        this.Provider = provider;
        this.ConnectionString = connectionString;
        this.InMemory = inMemory;
        this.EnableCache = enableCache;
        this.PoolSize = poolSize;
        this.IsActive = isActive;
    }
}
