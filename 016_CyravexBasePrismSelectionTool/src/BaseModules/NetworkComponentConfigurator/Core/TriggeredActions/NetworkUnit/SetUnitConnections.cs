/*
 * For each network unit row, sets the connection option's offered values to the fixed set from
 * GetUnitConnectionValues. It runs on the NetworksUnits and RemoteNetworksType triggers.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;

internal class SetUnitConnections : NetworkUnitTriggeredActionBase
{
    public SetUnitConnections(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "NetworksUnits";
            yield return "RemoteNetworksType";
        }
    }

    protected override void UpdateRow(IGraph model, UserSelectionConfiguratorListElement row)
    {
        UserSelectionConfiguratorOptionalString connectionOption = StructureHelper.GetConnectionOption(model, row);

        // The values do not depend on the row, so every row receives the same set; the selection
        // itself is left to SetAvailableValuesAndSelectValue.
        IEnumerable<string> availableValues = NetworkComponentConfiguratorHelper.GetUnitConnectionValues();

        SetAvailableValuesAndSelectValue(connectionOption, availableValues);
    }
}
