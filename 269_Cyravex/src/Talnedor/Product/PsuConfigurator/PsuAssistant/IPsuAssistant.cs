/*
 * Raises FinishConfigurationAction, an Action event without arguments.
 */
using System;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant
{
    public interface IPsuAssistant
    {
        event Action FinishConfigurationAction;
    }
}
