/*
 * Serializes a key to TOut, and deserializes TOut into an object, returning the key through out.
 */
namespace Cyravex.Runtime.Serialization
{
    public interface ISerializationSubscriber<TKey, TOut>
    {
        object Deserialize(out TKey key, TOut input);

        TOut Serialize(TKey key);
    }
}
