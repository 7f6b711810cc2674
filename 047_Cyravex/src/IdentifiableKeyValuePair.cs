namespace Cyravex
{
    /// <summary>
    /// A key/value pair that belongs to an identified object (e.g. a property value of a product).
    /// </summary>
    public class IdentifiableKeyValuePair<TId, TKey, TValue>
    {
        public IdentifiableKeyValuePair(TId id, TKey key, TValue value)
        {
            Id = id;
            Key = key;
            Value = value;
        }

        public TId Id { get; }

        public TKey Key { get; }

        public TValue Value { get; }
    }
}
