/*
 * Successful auto-connect result; it carries no message id.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

public class AutoConnectSuccess : IAutoConnectResult
{
    public bool IsSuccess => true;
    public string MessageId => null;
}
