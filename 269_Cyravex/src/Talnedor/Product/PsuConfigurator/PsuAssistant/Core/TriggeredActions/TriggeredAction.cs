/*
 * Base for the PSU assistant's triggered actions: keeps the ServiceWrapper given at construction
 * and treats no id as preferred.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions;

internal abstract class TriggeredAction : TriggeredActionBase
{
    protected TriggeredAction(ServiceWrapper serviceWrapper)
    {
        ServiceWrapper = serviceWrapper;
    }

    protected ServiceWrapper ServiceWrapper { get; private set; }

    protected override bool IsPrefered(string id)
    {
        return false;
    }
}
