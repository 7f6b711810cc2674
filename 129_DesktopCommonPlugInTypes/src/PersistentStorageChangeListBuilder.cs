/*
 * Collects storage changes for one accessor through chained Add calls, turning a value into a set
 * and a missing value into a remove. Build hands back the builder's own list, so later Add or
 * Clear calls change what an earlier Build returned.
 */
using Cyravex.Plugin;

namespace Desktop.Common.PlugIn.Types;

public sealed class PersistentStorageChangeListBuilder
{
    private readonly IReadOnlyAccessor _accessor;
    private readonly List<PersistentStorageChange> _changes;

    public PersistentStorageChangeListBuilder(IReadOnlyAccessor accessor)
    {
        _accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
        _changes = new List<PersistentStorageChange>();
    }

    public void Clear()
    {
        _changes.Clear();
    }

    /// <summary>
    /// A null int queues a removal, so Add("a", 5).Add("b", (int?)null) yields SetValue a=5 then
    /// Remove b.
    /// </summary>
    public PersistentStorageChangeListBuilder Add(string key, int? value)
    {
        ArgumentNullException.ThrowIfNull(key);
        if (value.HasValue)
        {
            _changes.Add(PersistentStorageChange.SetValue(_accessor, key, value.Value));
        }
        else
        {
            _changes.Add(PersistentStorageChange.Remove(_accessor, key));
        }
        return this;
    }

    public PersistentStorageChangeListBuilder Add(string key, double? value)
    {
        ArgumentNullException.ThrowIfNull(key);
        if (value.HasValue)
        {
            _changes.Add(PersistentStorageChange.SetValue(_accessor, key, value.Value));
        }
        else
        {
            _changes.Add(PersistentStorageChange.Remove(_accessor, key));
        }
        return this;
    }

    public PersistentStorageChangeListBuilder Add(string key, string value)
    {
        ArgumentNullException.ThrowIfNull(key);
        // Empty strings count as missing: Add("k", "") queues Remove for k rather than storing an
        // empty value.
        if (!string.IsNullOrEmpty(value))
        {
            _changes.Add(PersistentStorageChange.SetValue(_accessor, key, value));
        }
        else
        {
            _changes.Add(PersistentStorageChange.Remove(_accessor, key));
        }
        return this;
    }

    public IReadOnlyList<PersistentStorageChange> Build()
    {
        return _changes;
    }
}
