/*
 * A success flag paired with a message id.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects
{
    public interface IAutoConnectResult
    {
        bool IsSuccess { get; }

        string MessageId { get; }
    }
}
