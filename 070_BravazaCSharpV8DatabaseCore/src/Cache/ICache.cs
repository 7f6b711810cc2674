using System.Collections.Concurrent;

namespace Bravaza.CSharpV8.Database.Core.Cache;

/// <summary>
/// Cache of query results (JSON text) by query key, shared by the entries of a database pool.
/// </summary>
public interface ICache
{
    string? GetValue(string key);

    void SetValue(string key, string? value);

    void Clear();
}

public static class CacheFactory
{
    public static ICache CreateCache()
    {
        return new MemoryCache();
    }

    private sealed class MemoryCache : ICache
    {
        private readonly ConcurrentDictionary<string, string?> _values = new();

        public string? GetValue(string key) => _values.TryGetValue(key, out var value) ? value : null;

        public void SetValue(string key, string? value) => _values[key] = value;

        public void Clear() => _values.Clear();
    }
}
