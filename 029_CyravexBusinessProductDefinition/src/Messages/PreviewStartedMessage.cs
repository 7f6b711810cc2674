/*
 * Empty message type; no data travels with it, only its arrival.
 */
namespace Cyravex.Business.ProductDefinition.Messages;

public class PreviewStartedMessage
{

}
