/*
 * For each network unit row, ties the visibility of both the accessories list and the Braridex
 * platform option to whether that list has any elements. It runs again on the NetworksUnits and
 * Device triggers.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;

/// <summary>
/// Hides both the accessories list and the Braridex platform question for a device that has no
/// accessories.
/// </summary>
internal class SetNeedBraridexRemoteVisibility : NetworkUnitTriggeredActionBase
{
    public SetNeedBraridexRemoteVisibility(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "NetworksUnits";
            yield return "Device";
        }
    }

    protected override void UpdateRow(IGraph model, Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorListElement row)
    {
        Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorList accessoriesList = StructureHelper.GetAccessoriesList(model, row);
        Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorOptionalBool needBraridexRemoteConnect = StructureHelper.GetNeedBraridexPlatformOption(model, row);

        // Both flags use the same test: for example, 0 accessories hides both and 3 shows both.
        // The platform question is therefore never visible without accessories for it to apply to.
        accessoriesList.Visible = accessoriesList.Count > 0;
        needBraridexRemoteConnect.Visible = accessoriesList.Count > 0;
    }
}
