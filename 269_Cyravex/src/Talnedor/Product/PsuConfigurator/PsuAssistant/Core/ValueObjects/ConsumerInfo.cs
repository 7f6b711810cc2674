/*
 * Bundles a consumer with its current consumption info. HasMultiInterfaces is the only settable
 * member and stays false until set.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

internal class ConsumerInfo
{
    public ConsumerInfo(Identifiable consumer, CurrentConsumptionInfo currentConsumption)
    {
        Consumer = consumer;
        CurrentConsumption = currentConsumption;
    }

    public Identifiable Consumer { get; }

    public CurrentConsumptionInfo CurrentConsumption { get; }

    public bool HasMultiInterfaces { get; set; }
}
