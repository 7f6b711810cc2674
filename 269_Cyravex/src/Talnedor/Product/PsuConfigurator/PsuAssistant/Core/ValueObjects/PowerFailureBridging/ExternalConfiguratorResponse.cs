/*
 * Holds the data and URL returned by an external configurator; both are freely settable.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

internal class ExternalConfiguratorResponse : IExternalConfiguratorResponse
{
    public string Data { get; set; }

    public string Url { get; set; }
}
