/*
 * Base for this configurator's triggered actions: it keeps the meta infos each action reads its
 * data from and reports no id as preferred.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ValueObjects;
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core;

internal abstract class SimaticNetSoftwareConfiguratorTriggeredAction : TriggeredActionBase
{
    protected SimaticNetSoftwareConfiguratorTriggeredAction(
        SimaticNetSoftwareConfiguratorMetaInfos metaInfos)
    {
        SimaticNetSoftwareConfiguratorMetaInfos = metaInfos;
    }

    /// <summary>
    /// Set only by the constructor.
    /// </summary>
    protected SimaticNetSoftwareConfiguratorMetaInfos SimaticNetSoftwareConfiguratorMetaInfos { get; private set; }

    protected override bool IsPrefered(string id) => false; //no preferences atm
}
