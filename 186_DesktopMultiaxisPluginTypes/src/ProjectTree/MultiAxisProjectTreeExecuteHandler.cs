/*
 * Decides which project tree edits are allowed for multi-axis items: cut and remove depend on the
 * item TryGetItem returns, while moving before or after is always allowed.
 */
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using System.Collections.Generic;

namespace Desktop.Multiaxis.Plugin.Types.ProjectTree;

public sealed class MultiAxisProjectTreeExecuteHandler : DefaultTreeExecuteHandler
{
    public override bool CanCut(IEnumerable<IProjectTreeItem> items)
    {
        if (!CommonProjectTreeHelpers.TryGetItem(items, out var item))
        {
            return false;
        }

        // A single axis with CUA cannot be cut, even where removing it would be allowed.
        if (item.IsSingleAxisWithCUA())
        {
            return false;
        }

        return CanRemove(items);
    }

    public override bool CanRemove(IEnumerable<IProjectTreeItem> items)
    {
        if (!CommonProjectTreeHelpers.TryGetItem(items, out var item))
        {
            return false;
        }

        if (item.IsControlElectronics())
        {
            // The last control electronics child of its type cannot be removed; the line below
            // applies the same rule to DC links, and any other item can be removed.
            return !item.IsTheOnlyChildWithType(Guids4Plugin.ControlElectronicsGroupTypeId.ToString());
        }

        return !item.IsDcLink() || !item.IsTheOnlyChildWithType(Guids4Plugin.DcLinkGroupTypeId.ToString());
    }

    public override bool CanMoveAfter(IEnumerable<IProjectTreeItem> items) => true;

    public override bool CanMoveBefore(IEnumerable<IProjectTreeItem> items) => true;
}
