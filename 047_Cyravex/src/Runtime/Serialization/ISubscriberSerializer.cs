/*
 * Serializer contract that registers and unregisters serialization subscribers of matching name
 * and output types.
 */
namespace Cyravex.Runtime.Serialization
{
    public interface ISubscriberSerializer<TName, TOut>
    {
        void Subscribe(ISerializationSubscriber<TName, TOut> subscriber);

        void Unsubscribe(ISerializationSubscriber<TName, TOut> subscriber);
    }
}
