/*
 * Base for actions that apply one per-row update to every network unit. Execute fetches the
 * network units list and hands each of its ordered children, in order, to the derived class's
 * UpdateRow. The changedOptions argument is not used here, so every row is updated whatever
 * changed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;

internal abstract class NetworkUnitTriggeredActionBase : NetworkComponentConfiguratorTriggeredAction
{
    protected NetworkUnitTriggeredActionBase(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var networkUnitsList = StructureHelper.GetNetworkUnitsList(model);
        UpdateRows(model, networkUnitsList);
    }

    private void UpdateRows(IGraph model, UserSelectionConfiguratorList list)
    {
        // The children are copied to a list before the loop, so the UpdateRow calls work on that
        // fixed set of rows.
        foreach (var row in UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list).ToList())
        {
            UpdateRow(model, row);
        }
    }

    protected abstract void UpdateRow(IGraph model, UserSelectionConfiguratorListElement row);
}
