/*
 * A response made of two strings, Data and Url.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging
{
    public interface IExternalConfiguratorResponse
    {
        string Data { get; }

        string Url { get; }
    }
}
