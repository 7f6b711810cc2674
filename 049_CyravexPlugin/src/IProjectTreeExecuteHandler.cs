using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides an execution handler for project tree items.
/// </summary>
[PublicAPI]
public interface IProjectTreeExecuteHandler
{
    /// <summary>
    /// Returns whether the items can be cut from the graph.
    /// </summary>
    bool CanCut(IEnumerable<IProjectTreeItem> items);

    /// <summary>
    /// Returns whether the items can be placed after <paramref name="items"/>.
    /// </summary>
    bool CanMoveAfter(IEnumerable<IProjectTreeItem> items);

    /// <summary>
    /// Returns whether the items can be placed before <paramref name="items"/>.
    /// </summary>
    bool CanMoveBefore(IEnumerable<IProjectTreeItem> items);

    /// <summary>
    /// Returns whether the items can be placed inside <paramref name="items"/>.
    /// </summary>
    bool CanMoveInside(IEnumerable<IProjectTreeItem> items);

    /// <summary>
    /// Returns whether the items can be pasted.
    /// </summary>
    bool CanPaste(IEnumerable<IProjectTreeItem> items);

    /// <summary>
    /// Returns whether the items can be removed from the graph.
    /// </summary>
    bool CanRemove(IEnumerable<IProjectTreeItem> items);
}
