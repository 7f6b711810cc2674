/*
 * Base class for this product's triggered actions. It holds the service wrapper, and every derived
 * action reports no preferred id.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core
{
    internal abstract class TelecontrolConfiguratorTriggeredAction : TriggeredActionBase
    {
        protected ServiceWrapper ServiceWrapper { get; set; }

        protected TelecontrolConfiguratorTriggeredAction(ServiceWrapper serviceWrapper)
        {
            ServiceWrapper = serviceWrapper;
        }

        /// <summary>
        /// Returns false for every id, so no option value is ever treated as preferred.
        /// </summary>
        protected override bool IsPrefered(string id) => false; 
    }
}
