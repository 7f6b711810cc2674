/*
 * Sets the page-wide VPN exceeded option from the host's IsVpnExceeded result each time one of the
 * listed triggers fires. It replaces any earlier value rather than only filling an empty one.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkPage;

/// <summary>
/// Recomputes the page-level VPN limit flag whenever networks, Braridex units, network units or unit
/// counts change.
/// </summary>
internal class SetVpnExceeded : NetworkComponentConfiguratorTriggeredAction
{
    public SetVpnExceeded(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "RemoteNetworks";
            yield return "BraridexProductUnits";
            yield return "NetworksUnits";
            yield return "UnitFactor";
            yield return "UnitFactor";
        }
    }

    public override void Execute(IGraph model, IEnumerable<Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorOptionalBool vpnExceededOption = StructureHelper.GetVpnExceededOption(model);
        // The flag is recomputed from the whole model and changedOptions is not read, so the
        // result is the same however many options changed at once.
        vpnExceededOption.Value = ConfiguratorHost.IsVpnExceeded(model);
    }
}
