/*
 * Relays a change to a consumer's selective hedging assignment to subscribers. Raising it with no
 * subscriber does nothing.
 */
using System;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

internal class ConsumerChooserModel
{
    public event Action<ConsumersChooserItemViewModel> AssignToSelectiveHedgingChanged;

    public void RaiseAssignToSelectiveHedgingChanged(ConsumersChooserItemViewModel consumer)
    {
        AssignToSelectiveHedgingChanged?.Invoke(consumer);
    }
}
