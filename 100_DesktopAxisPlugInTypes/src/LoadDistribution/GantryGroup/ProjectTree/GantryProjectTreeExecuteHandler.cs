/*
 * Blocks removing, and so cutting, a gantry axis from the project tree. CanRemove returns false
 * when no sizer item can be taken from the selection or when that item is a gantry axis, and true
 * otherwise. CanCut returns CanRemove's answer unchanged.
 */
using Desktop.Axis.PlugIn.Types.LoadDistribution.Common.ProjectTree;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup.ProjectTree;

/// <summary>
///     Provides further logic for the gantry group project tree.
/// </summary>
public sealed class GantryProjectTreeExecuteHandler : LoadDistributionProjectTreeExecuteHandler
{
    #region Instance methods

    /// <inheritdoc />
    public override bool CanCut(IEnumerable<IProjectTreeItem> items) => CanRemove(items);

    /// <inheritdoc />
    public override bool CanRemove(IEnumerable<IProjectTreeItem> items)
    {
        if (!CommonProjectTreeHelpers.TryGetSizerItem(items, out IProjectTreeItem item))
        {
            return false;
        }

        if (item.IsGantryAxis())
        {
            return false;
        }

        return true;
    }

    #endregion
}
