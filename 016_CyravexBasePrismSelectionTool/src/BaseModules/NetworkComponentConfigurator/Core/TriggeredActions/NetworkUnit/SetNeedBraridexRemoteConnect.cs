using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;

/// <summary>
/// Gives a row's Braridex platform flag a default from whether any Braridex product units exist.
/// </summary>
internal class SetNeedBraridexRemoteConnect : NetworkUnitTriggeredActionBase
{
    public SetNeedBraridexRemoteConnect(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "NetworksUnits";
        }
    }

    protected override void UpdateRow(IGraph model, Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorListElement row)
    {
        Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorList braridexUnitList = StructureHelper.GeBraridexProductUnitsList(model);

        Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorOptionalBool needBraridexRemoteConnect = StructureHelper.GetNeedBraridexPlatformOption(model, row);
        // A value that is already set is kept, so a user's choice is never overwritten.
        if (needBraridexRemoteConnect.HasValue)
        {
            return;
        }

        // True when the Braridex product unit list has at least one entry, for example false with 0
        // units and true with 2.
        needBraridexRemoteConnect.Value = braridexUnitList.Count < 1 ? false : true;
    }
}
