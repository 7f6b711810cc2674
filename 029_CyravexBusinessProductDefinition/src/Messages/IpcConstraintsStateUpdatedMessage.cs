/*
 * Empty message type: receivers react to its arrival, because it carries no data.
 */
namespace Cyravex.Business.ProductDefinition.Messages
{
    public class IpcConstraintsStateUpdatedMessage
    {
    }
}
