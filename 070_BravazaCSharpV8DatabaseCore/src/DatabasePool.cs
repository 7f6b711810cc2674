/*
 * Holds the database entries by id plus one cache, and fronts the JSON readers with caching. Each
 * cached method builds a key from the operation name, database id, statement and stringified
 * parameters, plus options where relevant. On a hit it returns the stored string with time 0.
 * Otherwise it runs the matching reader and stores the result only when no error came back.
 * Readers borrow a connection through GetConnection and give it back by disposing it. Clear calls
 * Clear on every entry and the cache. Dispose disposes the entries but not the cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Bravaza.CSharpV8.Database.Core.Cache;
using Bravaza.CSharpV8.Database.Core.Table;

namespace Bravaza.CSharpV8.Database.Core;

public sealed class DatabasePool : IDisposable
{
    /// <summary>
    /// One cache serves all databases. Every key starts with the operation name and database id,
    /// which keeps their results apart.
    /// </summary>
    private readonly ICache? _cache;

    /// <summary>
    /// Used only to build cache keys. Nulls are omitted, and NaN or Infinity doubles in options
    /// serialize instead of throwing.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonNullSerializerOptions = new()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
    };

    public ConnectionFactory ConnectionFactory { get; }
    public IReadOnlyDictionary<string, DatabasePoolEntry> Entries { get; }

    public DatabasePool(ConnectionFactory connectionFactory, IReadOnlyDictionary<string, DatabasePoolEntry> databasePoolEntries)
    {
        _cache = CacheFactory.CreateCache();
        ConnectionFactory = connectionFactory;
        Entries = databasePoolEntries;
    }

    public void Clear()
    {
        foreach (var entry in Entries)
        {
            entry.Value?.Clear();
        }

        _cache?.Clear();
    }

    public void Dispose()
    {
        foreach (var entry in Entries)
        {
            entry.Value?.Dispose();
        }
    }

    /// <summary>
    /// A null or unknown id throws a DatabaseException naming the id. TryGetConnection returns null
    /// in the same cases.
    /// </summary>
    public DatabasePoolConnection GetConnection(string? databaseId)
    {
        if (databaseId != null && Entries.TryGetValue(databaseId, out var entry))
        {
            return entry.GetConnection();
        }

        throw new DatabaseException($"database not found: {databaseId}");
    }

    public DatabasePoolConnection? TryGetConnection(string? databaseId)
    {
        if (databaseId != null && Entries.TryGetValue(databaseId, out var entry))
        {
            return entry.GetConnection();
        }

        return null;
    }

    public bool IsCacheEnabled(string? databaseId)
    {
        return databaseId != null && Entries.TryGetValue(databaseId, out var entry) && entry.EnableCache;
    }

    /// <summary>
    /// The third tuple element is true for a cache hit. On a fresh run it is true exactly when no
    /// error occurred.
    /// </summary>
    public (string? result, long timeMs, bool cached, string? error) ExecuteQuery(string databaseId, string statement,
        List<object>? parameters, bool upperCaseColumns = false)
    {
        string? cacheKey = null;

        if (IsCacheEnabled(databaseId))
        {
            // Example: database "main", statement "SELECT 1" and parameters [1, "a"] give
            // "ExecuteQuery__main__SELECT 1__1,a".
            cacheKey = FormattableString.Invariant($"ExecuteQuery__{databaseId}__{statement}__{QueryParamsToString(parameters)}");
            var cachedValue = _cache!.GetValue(cacheKey);

            if (cachedValue != null)
            {
                return (cachedValue, 0, true, null);
            }
        }
        
        var error = DatabaseJsonReader.ExecuteQuery(this, databaseId, statement, parameters, upperCaseColumns, out var timeMs, out var result);

        // Failed runs are not stored, so the next call with the same key executes again.
        if (cacheKey != null && string.IsNullOrEmpty(error))
        {
            _cache!.SetValue(cacheKey, result);
        }

        return (result, timeMs, error == null, error);
    }

    public (string? result, long timeMs, bool cached, string? error) ExecuteTableQuery(string databaseId, string statement,
        List<object>? parameters, string tableName, List<Dictionary<string, object>>? tableSelections,
        ConfigurationTableOptions? tableOptions, string localeId, Func<ConfigurationTableColumn, string, string>? translator)
    {
        string? cacheKey = null;

        if (IsCacheEnabled(databaseId))
        {
            // The whole options object is serialized into the key, so any change to filters,
            // orderings, paging or columns selects a different entry.
            cacheKey = FormattableString.Invariant($"ExecuteTableQuery__{databaseId}__{statement}__{QueryParamsToString(parameters)}__{TableOptionsToString(tableOptions)}");

            // Selections only enter the key when the options restrict output to the selected rows.
            if (tableOptions?.SelectedRowsOnly == true)
            {
                cacheKey += $"__{TableSelectionsToString(tableSelections)}";
            }

            // The locale is appended only when some column may be translated, so other tables
            // share one entry across locales.
            if (tableOptions?.Columns != null && tableOptions.Columns.Any(x => x.IsLanguageDependent))
            {
                cacheKey += $"__{localeId}";
            }

            var cachedValue = _cache!.GetValue(cacheKey);

            if (cachedValue != null)
            {
                return (cachedValue, 0, true, null);
            }
        }
        
        var error = DatabaseJsonTableReader.ExecuteTableQuery(this, databaseId, statement, parameters, tableName, tableOptions, translator, out var timeMs, out var result);

        if (cacheKey != null && string.IsNullOrEmpty(error))
        {
            _cache!.SetValue(cacheKey, result);
        }

        return (result, timeMs, error == null, error);
    }

    public (string? result, long timeMs, bool cached, string? error) GetColumns(string databaseId, string? tableName, string statement, List<object>? parameters)
    {
        // Unlike the other methods, this one uses the cache without checking IsCacheEnabled for
        // the database.
        var cacheKey = FormattableString.Invariant($"GetColumns__{databaseId}__{tableName}__{statement}__{QueryParamsToString(parameters)}");
        var cachedValue = _cache!.GetValue(cacheKey);

        if (cachedValue != null)
        {
            return (cachedValue, 0, true, null);
        }

        var error = DatabaseJsonColumnsReader.GetColumns(this, databaseId, tableName, statement, parameters, out var timeMs, out var result);

        if (string.IsNullOrEmpty(error))
        {
            _cache.SetValue(cacheKey, result);
        }

        return (result, timeMs, error == null, error);
    }

    public (string? result, long timeMs, bool cached, string? error) ExecuteVariantTableQuery(string databaseId, string statement,
        List<object>? parameters, List<object>? wildcards, string? separator)
    {
        string? cacheKey = null;

        if (IsCacheEnabled(databaseId))
        {
            // Wildcards and separator are part of this key, so calls that differ only in them
            // get separate cached results.
            cacheKey = FormattableString.Invariant($"ExecuteVariantTableQuery__{databaseId}__{statement}__{QueryParamsToString(parameters)}__{QueryParamsToString(wildcards)}__{separator}");
            var cachedValue = _cache!.GetValue(cacheKey);

            if (cachedValue != null)
            {
                return (cachedValue, 0, true, null);
            }
        }

        var error = DatabaseJsonVariantTableReader.ExecuteVariantTableQuery(this, databaseId, statement, parameters, wildcards, separator, out var timeMs, out var result);

        if (cacheKey != null && string.IsNullOrEmpty(error))
        {
            _cache!.SetValue(cacheKey, result);
        }

        return (result, timeMs, error == null, error);
    }

    public DatabaseStatement BuildTableQuery(string databaseId, string tableName, List<Dictionary<string, object>>? tableSelections, ConfigurationTableOptions tableOptions)
    {
        return DatabaseQueryBuilder.BuildTableQuery(this, databaseId, tableName, tableSelections, tableOptions);
    }

    public List<DatabaseStatement> BuildVariantTableQueries(string databaseId, string tableName, ConfigurationVariantTableOptions variantTableOptions)
    {
        return DatabaseQueryBuilder.BuildVariantTableQueries(this, databaseId, tableName, variantTableOptions);
    }

    /// <summary>
    /// Never cached; every call runs the statement.
    /// </summary>
    public (string? result, long timeMs, bool cached, string? error) ExecuteNonQuery(string databaseId, string statement, List<object>? parameters)
    {
        var error = DatabaseJsonReader.ExecuteNonQuery(this, databaseId, statement, parameters, false, out var timeMs, out var result);

        return (result, timeMs, error == null, error);
    }

    #region Utils

    private static string? TableSelectionsToString(List<Dictionary<string, object>>? tableSelections)
    {
        return JsonSerializer.Serialize(tableSelections, _jsonNullSerializerOptions);
    }

    private static string? TableOptionsToString(ConfigurationTableOptions? tableOptions)
    {
        return JsonSerializer.Serialize(tableOptions, _jsonNullSerializerOptions);
    }

    /// <summary>
    /// Joins each element's ToString with commas, and null elements become empty. For example, [1,
    /// "a", null] gives "1,a,". The Invariant wrapper does not reach these calls, so a double 1.5
    /// can appear as "1,5" under some cultures.
    /// </summary>
    public static string QueryParamsToString(List<object>? parameters)
    {
        if (parameters == null)
        {
            return "";
        }

        return string.Join(',', parameters);
    }

    #endregion
}
