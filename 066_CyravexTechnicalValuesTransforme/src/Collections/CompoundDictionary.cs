namespace Cyravex.Collections;

/// <summary>
/// A dictionary keyed by a pair of keys, which keeps its entries in insertion order.
/// </summary>
public class CompoundDictionary<TKey1, TKey2, TValue>
{
    private readonly Dictionary<(TKey1, TKey2), TValue> _data;

    public CompoundDictionary() : this(0)
    {
    }

    public CompoundDictionary(int capacity)
    {
        _data = new Dictionary<(TKey1, TKey2), TValue>(capacity);
    }

    public int Count => _data.Count;

    /// <summary>
    /// The first key of every entry, in insertion order (repeats included).
    /// </summary>
    public IEnumerable<TKey1> Keys1 => _data.Keys.Select(k => k.Item1);

    /// <summary>
    /// The second key of every entry, in insertion order (repeats included).
    /// </summary>
    public IEnumerable<TKey2> Keys2 => _data.Keys.Select(k => k.Item2);

    public IEnumerable<TValue> Values => _data.Values;

    public TValue this[TKey1 key1, TKey2 key2] => _data[(key1, key2)];

    /// <summary>
    /// Throws if the pair is already there.
    /// </summary>
    public void Add(TKey1 key1, TKey2 key2, TValue value) => _data.Add((key1, key2), value);

    public bool ContainsKey(TKey1 key1, TKey2 key2) => _data.ContainsKey((key1, key2));

    public bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value) => _data.TryGetValue((key1, key2), out value);
}
