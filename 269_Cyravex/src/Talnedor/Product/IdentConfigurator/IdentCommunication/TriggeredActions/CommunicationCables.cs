/*
 * Defines the ident communication variant of the cable action by passing the service wrapper,
 * model initializer, solution graph and current device unchanged to CommunicationCablesBase, with
 * no behavior of its own.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions
{
    internal class CommunicationCables : CommunicationCablesBase
    {
        public CommunicationCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }
    }
}
