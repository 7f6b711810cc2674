/*
 * Empty message type carrying no data; only its arrival matters.
 */
namespace Cyravex.Business.ProductDefinition.Messages
{
    public class IpcPropertiesUpdatedMessage
    {
    }
}
