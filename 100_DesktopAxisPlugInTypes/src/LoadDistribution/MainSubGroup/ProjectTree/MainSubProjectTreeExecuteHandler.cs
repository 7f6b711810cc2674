/*
 * Prevents a main/sub axis from being removed or cut in the project tree. CanRemove returns false
 * if no sizer item can be taken from the selection or if that item is a main/sub axis, and true in
 * every other case. CanCut delegates to CanRemove, so both answers always agree.
 */
using Desktop.Axis.PlugIn.Types.LoadDistribution.Common.ProjectTree;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup.ProjectTree;

/// <summary>
///     Provides further logic for the main/sub group project tree.
/// </summary>
public sealed class MainSubProjectTreeExecuteHandler : LoadDistributionProjectTreeExecuteHandler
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

        if (item.IsMainSubAxis())
        {
            return false;
        }

        return true;
    }

    #endregion
}
