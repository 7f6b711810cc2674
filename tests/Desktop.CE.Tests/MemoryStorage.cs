// The host's session storage for the tests: values per object id and key in memory (the host program is not in the tree).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Cyravex.Plugin;

namespace Desktop.CE.Tests;

/// <summary>
/// Implements the whole storage interface over one dictionary; writes replace values directly, and
/// type conversion happens only when a value is read back.
/// </summary>
internal sealed class MemoryStorage : IPersistentStorage
{
    /// <summary>
    /// Each key pairs an object id with a value key; a null id is a legal part of the key and holds
    /// the values that the key-only overloads read and write.
    /// </summary>
    private readonly Dictionary<(string Id, string Key), object> _values = new();

    public IReadOnlyDictionary<(string Id, string Key), object> Values => _values;

    public void Clear() => _values.Clear();
    /// <summary>
    /// Ids come from the stored keys, so an id disappears once its last value is removed, and a
    /// null id is listed when global values exist.
    /// </summary>
    public IEnumerable<string> GetBusinessObjectIds() => _values.Keys.Select(k => k.Id).Distinct();
    /// <summary>
    /// A null business object falls back to the null-id entry through the null-conditional.
    /// </summary>
    public TValue GetValue<TValue>(IReadOnlyAccessor businessObject, string key) => GetValue<TValue>(businessObject?.Id, key);
    /// <summary>
    /// A missing or null-valued entry yields default(TValue); a stored value that cannot be
    /// converted still throws from TryGetValue.
    /// </summary>
    public TValue GetValue<TValue>(string objectId, string key) => TryGetValue(objectId, key, out TValue value) ? value : default;
    public TValue GetValue<TValue>(string key) => GetValue<TValue>((string)null, key);
    public bool HasValue(IReadOnlyAccessor businessObject, string key) => HasValue(businessObject?.Id, key);
    public bool HasValue(string objectId, string key) => _values.ContainsKey((objectId, key));
    public bool HasValue(string key) => HasValue((string)null, key);

    /// <summary>
    /// Changes are applied in order, so a later change for the same id and key wins, and a clear in
    /// the batch discards everything set before it. Change types that no case matches are ignored.
    /// </summary>
    public void MakeBatchChanges(IEnumerable<PersistentStorageChange> changes)
    {
        foreach (var change in changes)
        {
            switch (change)
            {
                // Setting a null value removes the entry, so HasValue turns false instead of
                // reporting a stored null.
                case PersistenStorageValueChange set when set.Value is null: _values.Remove((set.BusinessObjectId, set.Key)); break;
                case PersistenStorageValueChange set: _values[(set.BusinessObjectId, set.Key)] = set.Value; break;
                case PersistentStorageRemoveChange remove: _values.Remove((remove.BusinessObjectId, remove.Key)); break;
                case PersistentStorageClearChange: _values.Clear(); break;
            }
        }
    }

    /// <summary>
    /// Listeners are accepted and dropped, so this storage never raises a change notification.
    /// </summary>
    public void RegisterChangeListener(IPersistentStorageChangeListener listener) { }
    public void RegisterChangeListener(IPersistentStorageChangeListener listener, IReadOnlyAccessor businessObject) { }
    public void RegisterChangeListener(IPersistentStorageChangeListener listener, string objectId) { }
    public void UnregisterChangeListener(IPersistentStorageChangeListener listener) { }

    public void Remove(IReadOnlyAccessor businessObject, string key) => Remove(businessObject?.Id, key);
    public void Remove(string objectId, string key) => _values.Remove((objectId, key));
    public void Remove(string key) => Remove((string)null, key);

    /// <summary>
    /// Every typed SetValue overload stores its value boxed as given; the string, bool, int, long
    /// and double overloads all end in Set.
    /// </summary>
    public void SetValue(IReadOnlyAccessor businessObject, string key, ISerializable value) => Set(businessObject?.Id, key, value);
    public void SetValue(string objectId, string key, ISerializable value) => Set(objectId, key, value);
    public void SetValue(string key, ISerializable value) => Set(null, key, value);
    public void SetValue(IReadOnlyAccessor businessObject, string key, string value) => Set(businessObject?.Id, key, value);
    public void SetValue(string objectId, string key, string value) => Set(objectId, key, value);
    public void SetValue(string key, string value) => Set(null, key, value);
    public void SetValue(IReadOnlyAccessor businessObject, string key, bool value) => Set(businessObject?.Id, key, value);
    public void SetValue(string objectId, string key, bool value) => Set(objectId, key, value);
    public void SetValue(string key, bool value) => Set(null, key, value);
    public void SetValue(IReadOnlyAccessor businessObject, string key, int value) => Set(businessObject?.Id, key, value);
    public void SetValue(string objectId, string key, int value) => Set(objectId, key, value);
    public void SetValue(string key, int value) => Set(null, key, value);
    public void SetValue(IReadOnlyAccessor businessObject, string key, long value) => Set(businessObject?.Id, key, value);
    public void SetValue(string objectId, string key, long value) => Set(objectId, key, value);
    public void SetValue(string key, long value) => Set(null, key, value);
    public void SetValue(IReadOnlyAccessor businessObject, string key, double value) => Set(businessObject?.Id, key, value);
    public void SetValue(string objectId, string key, double value) => Set(objectId, key, value);
    public void SetValue(string key, double value) => Set(null, key, value);

    public bool TryGetValue<TValue>(IReadOnlyAccessor businessObject, string key, out TValue value) => TryGetValue(businessObject?.Id, key, out value);
    public bool TryGetValue<TValue>(string key, out TValue value) => TryGetValue((string)null, key, out value);

    /// <summary>
    /// Resolution order: an exact type match is returned as is; otherwise an enum target goes
    /// through Enum.ToObject, and anything else goes through Convert.ChangeType. For example, an
    /// int stored for ValMotor_VS reads back as ValidationState through the enum branch, and as 3.0
    /// if 3 is read as double.
    /// </summary>
    public bool TryGetValue<TValue>(string objectId, string key, out TValue value)
    {
        value = default;
        // A stored null counts as absent and yields false with value left at default.
        if (!_values.TryGetValue((objectId, key), out var stored) || stored is null)
            return false;
        // For a nullable TValue the underlying type drives the enum test and the conversion.
        var target = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
        value = stored switch
        {
            TValue typed => typed,
            _ when target.IsEnum => (TValue)Enum.ToObject(target, stored),
            _ => (TValue)Convert.ChangeType(stored, target),
        };
        return true;
    }

    /// <summary>
    /// Overwrites any value already stored for the same id and key.
    /// </summary>
    private void Set(string objectId, string key, object value) => _values[(objectId, key)] = value;
}
