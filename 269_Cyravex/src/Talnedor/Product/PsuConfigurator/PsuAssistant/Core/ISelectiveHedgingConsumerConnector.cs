/*
 * Connects consumers automatically; CanAutoConnect returns a bool with a message id, as the result
 * does.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    public interface ISelectiveHedgingConsumerConnector
    {
        IAutoConnectResult AutoConnect();

        bool CanAutoConnect(out string messageId);
    }
}
