/*
 * Shared base for the configurator's triggered actions: it keeps the meta infos each subclass
 * passes in and declares no id as preferred.
 */
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core
{
    internal abstract class WlanDistanceConfiguratorTriggeredAction : TriggeredActionBase
    {
        protected WlanDistanceConfiguratorTriggeredAction(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
        {
            WlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
        }

        /// <summary>
        /// Set once in the constructor; the private setter keeps subclasses from replacing it.
        /// </summary>
        protected WlanDistanceConfiguratorMetaInfos WlanDistanceConfiguratorMetaInfos { get; private set; }

        protected override bool IsPrefered(string id) => false;
    }
}
