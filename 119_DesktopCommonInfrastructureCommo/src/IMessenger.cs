/*
 * A messenger with its own Guid subscribes and unsubscribes typed clients and passes MessageBase
 * payloads, either broadcast or sent to one target Guid.
 */
using System;

namespace Desktop.Common.Infrastructure.Commons;

public interface IMessenger
{
    Guid MessengerId
    {
        get;
    }

    void Subscribe<T>(IMessageClient<T> subscriber)
        where T : MessageBase;

    void UnSubscribe<T>(IMessageClient<T> subscriber)
        where T : MessageBase;

    void Broadcast<T>(Guid sender, T messagePayload)
        where T : MessageBase;

    void Send<T>(Guid sender, Guid target, T messagePayload)
        where T : MessageBase;
}
