using System.Diagnostics.CodeAnalysis;
using Cyravex.Plugin;

namespace Desktop.Common.PlugIn.Types.ProjectTree;

/// <summary>
/// Default <see cref="IProjectTreeExecuteHandler"/>. Cut and remove are always possible, moves and paste only for items fitting the current version.
/// </summary>
[ExcludeFromCodeCoverage]
// The old project tree implementation is not used anymore. It has been replaced by the complicated sub trees.
// Since it behaves complicated in selected cases, the code coverage is excluded.
public class DefaultTreeExecuteHandler : IProjectTreeExecuteHandler
{
    /// <inheritdoc />
    public virtual bool CanCut(IEnumerable<IProjectTreeItem> items)
    {
        // Cut and remove are allowed for any selection, including empty ones and items of another
        // version.
        return true;
    }

    /// <inheritdoc />
    public virtual bool CanRemove(IEnumerable<IProjectTreeItem> items)
    {
        return true;
    }

    /// <inheritdoc />
    public virtual bool CanMoveAfter(IEnumerable<IProjectTreeItem> items)
    {
        // Moves and paste require a non-empty selection whose first item fits the current version.
        return CommonProjectTreeHelpers.IsSizerItem(items);
    }

    /// <inheritdoc />
    public virtual bool CanMoveBefore(IEnumerable<IProjectTreeItem> items)
    {
        return CommonProjectTreeHelpers.IsSizerItem(items);
    }

    /// <inheritdoc />
    public virtual bool CanMoveInside(IEnumerable<IProjectTreeItem> items)
    {
        return CommonProjectTreeHelpers.IsSizerItem(items);
    }

    /// <inheritdoc />
    public virtual bool CanPaste(IEnumerable<IProjectTreeItem> items)
    {
        return CommonProjectTreeHelpers.IsSizerItem(items);
    }
}
