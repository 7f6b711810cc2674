/*
 * Shows a network unit row's antenna accessories list only when its connection is not the wired
 * type. This is re-evaluated for each row when the Connection trigger fires.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;

internal class SetAntennaAccessoriesVisibility : NetworkUnitTriggeredActionBase
{
    public SetAntennaAccessoriesVisibility(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Connection";
        }
    }

    protected override void UpdateRow(IGraph model, Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorListElement row)
    {
        Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorOptionalString connectionMlfb = StructureHelper.GetConnectionOption(model, row);
        Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorList accessoriesList = StructureHelper.GetAntennaAccessoriesUnitList(model, row);

        // Visible is assigned both ways on every run, so changing the connection away from wired
        // shows the list again, not only hides it.
        accessoriesList.Visible = connectionMlfb.ValueIsEqualTo("NetworkComponentConfigurator.ConnectionType.Wired") == false;
    }
}
