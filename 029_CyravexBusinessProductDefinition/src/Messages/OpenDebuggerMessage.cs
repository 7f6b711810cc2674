/*
 * Empty message type; its arrival alone is the signal, with no data.
 */
namespace Cyravex.Business.ProductDefinition.Messages
{
    public class OpenDebuggerMessage
    {
    }
}
