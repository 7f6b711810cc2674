// Written from its callers (Message.MessageType, the plug-ins' messages in 275): the severity of a message.
namespace Cyravex.Plugin;

[PublicAPI]
public enum MessageTypes
{
    Info,
    Warning,
    Error
}
