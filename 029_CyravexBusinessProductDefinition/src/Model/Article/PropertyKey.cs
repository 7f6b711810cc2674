/*
 * Property keys with display text, source and unit, plus a list that indexes them by their Key
 * string. The list keeps the first key added for each Key string and answers lookups and removals
 * by that string.
 */
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Cyravex.Business.ProductDefinition.Model.Article;

[DebuggerDisplay("Key={Key}, Text={Text}, Source={Source}")]
public class PropertyKey
{
    public PropertyKey(string key, string text, string source, Unit unit)
    {
        Key = key;
        Text = text;
        Source = source;
        Unit = unit;
    }

    /// <summary>
    /// All three SourceKey values, for code that needs to enumerate them.
    /// </summary>
    public static readonly IEnumerable<string> SourceKeys = new[]
    {
            SourceKey.Default,
            SourceKey.Pmd,
            SourceKey.Cat
        };
    public string Key { get; }

    public string Source { get; set; }

    public string Text { get; set; }

    public Unit Unit { get; set; }

    public struct SourceKey
    {
        public const string Default = "Default";

        public const string Pmd = "PMD";
        public const string Cat = "CAT";
    }
}

public class PropertyKeyList : IPropertyKeyList
{
    private readonly Dictionary<string, PropertyKey> _propertyKeys = new Dictionary<string, PropertyKey>();

    public void Add(params PropertyKey[] propertyKeys)
    {
        ArgumentNullException.ThrowIfNull(propertyKeys);
        foreach (var key in propertyKeys)
        {
            // Duplicates are skipped silently: adding two keys with Key "x" keeps the first one.
            if (!_propertyKeys.ContainsKey(key.Key))
            {
                _propertyKeys.Add(key.Key, key);
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown key; both null and empty input throw ArgumentNullException.
    /// </summary>
    public PropertyKey GetPropertyKey(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentNullException(nameof(key));
        }

        _propertyKeys.TryGetValue(key, out var result);
        return result;
    }

    public IEnumerable<PropertyKey> GetPropertyKeys()
    {
        // Returns the dictionary's live value view, so adding or removing keys while enumerating
        // makes the enumerator throw.
        return _propertyKeys.Values;
    }

    public bool RemovePropertyKey(PropertyKey propertyKey)
    {
        ArgumentNullException.ThrowIfNull(propertyKey);
        var key = propertyKey.Key;
        // Removes by the Key string, so an entry with the same Key is removed even if it is a
        // different instance.
        return _propertyKeys.Remove(key);
    }
}
