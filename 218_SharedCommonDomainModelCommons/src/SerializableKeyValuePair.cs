using System;
using Shared.Common.DomainModel;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// A key/value pair that XmlSerializer can write and read (KeyValuePair has no setters), also used as
/// item type of selector lists. Equal when key and value are equal; a clone clones key and value where
/// they are cloneable.
/// </summary>
[Serializable]
public class SerializableKeyValuePair<TKey, TValue> : ICloneable<SerializableKeyValuePair<TKey, TValue>>
{
    public TKey Key { get; set; }
    public TValue Value { get; set; }

    public SerializableKeyValuePair()
    {
    }

    public SerializableKeyValuePair(TKey key, TValue value)
    {
        Key = key;
        Value = value;
    }

    public SerializableKeyValuePair<TKey, TValue> Clone() =>
        new(Key is ICloneable<TKey> key ? key.Clone() : Key, Value is ICloneable<TValue> value ? value.Clone() : Value);

    public override bool Equals(object obj) =>
        obj is SerializableKeyValuePair<TKey, TValue> other && Equals(Key, other.Key) && Equals(Value, other.Value);

    public override int GetHashCode() => HashCode.Combine(Key, Value);
}
