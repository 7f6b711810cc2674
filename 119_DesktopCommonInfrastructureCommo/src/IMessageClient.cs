/*
 * A client has a Guid Id; the generic form handles one MessageBase payload type.
 */
using System;

namespace Desktop.Common.Infrastructure.Commons;

public interface IMessageClient
{
    Guid Id
    {
        get;
    }
}

public interface IMessageClient<in T> : IMessageClient
    where T : MessageBase
{
    void HandleMessage(Guid sender, T messagePayload);
}
