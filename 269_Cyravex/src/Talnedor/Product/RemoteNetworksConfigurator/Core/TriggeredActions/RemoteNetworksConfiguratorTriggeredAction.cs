/*
 * Base for this configurator's triggered actions. It keeps the ServiceWrapper for subclasses, and
 * its IsPrefered returns false for every id.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions
{
    internal abstract class RemoteNetworksConfiguratorTriggeredAction : TriggeredActionBase
    {
        protected RemoteNetworksConfiguratorTriggeredAction(ServiceWrapper serviceWrapper)
        {
            ServiceWrapper = serviceWrapper;
        }

        protected ServiceWrapper ServiceWrapper { get; set; }

        protected override bool IsPrefered(string id)
        {
            return false;
        }
    }
}
