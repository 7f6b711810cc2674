/*
 * Failed auto-connect result; IsSuccess is always false and MessageId names the failure's message.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

internal class AutoConnectFailed : IAutoConnectResult
{
    public AutoConnectFailed(string messageId)
    {
        MessageId = messageId;
    }

    public bool IsSuccess => false;

    public string MessageId { get; }
}
