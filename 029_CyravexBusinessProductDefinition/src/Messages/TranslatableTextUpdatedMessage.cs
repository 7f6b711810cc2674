/*
 * Empty message type; receivers act on its arrival, because nothing else travels with it.
 */
namespace Cyravex.Business.ProductDefinition.Messages
{
    public class TranslatableTextUpdatedMessage
    {

    }
}
