/*
 * Pairs a consumer's current consumption with the list element option that represents it.
 */
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

internal class Consumer : IConsumer
{
    public ValueWithUnit CurrentConsumption { get; set; }

    public UserSelectionConfiguratorListElement Option { get; set; }
}
