/*
 * Base for the configurator's triggered actions: it stores the host each action is given and
 * treats no id as preferred.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions
{
    internal abstract class NetworkComponentConfiguratorTriggeredAction : TriggeredActionBase
    {
        protected NetworkComponentConfiguratorTriggeredAction(INetworkComponentConfiguratorHost configuratorHost)
        {
            ConfiguratorHost = configuratorHost;
        }

        protected INetworkComponentConfiguratorHost ConfiguratorHost { get; }

        /// <summary>
        /// Yields null, instead of throwing, when the host is null.
        /// </summary>
        protected ServiceWrapperBase ServiceWrapper => ConfiguratorHost?.ServiceWrapper;

        protected override bool IsPrefered(string id)
        {
            return false;
        }
    }
}
