/*
 * Base for the configurator's triggered actions: keeps the ServiceWrapper passed to the
 * constructor for subclasses, and answers IsPrefered by reading the boolean
 * PreferedByPlantConfiguration property of the given id.
 */
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal abstract class TriggeredAction : TriggeredActionBase
{
    protected TriggeredAction(ServiceWrapper serviceWrapper)
    {
        ServiceWrapper = serviceWrapper;
    }

    protected ServiceWrapper ServiceWrapper { get; private set; }

    protected override bool IsPrefered(string id)
    {
        return ServiceWrapper.GetBoolPropertyValue(id, "PreferedByPlantConfiguration");
    }
}
