using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Interface of the project explorer.
/// </summary>
[PublicAPI]
public interface IProjectTree
{
    /// <summary>
    /// Registers a change listener.
    /// </summary>
    void AddListener(IProjectTreeListener listener);

    /// <summary>
    /// Lists the children of a given <paramref name="parent"/> element of the project tree,
    /// or root elements if <paramref name="parent"/> is null.
    /// </summary>
    /// <param name="parent">The parent identifiable or null to list root elements.</param>
    IEnumerable<IProjectTreeItem> ListChildren(IProjectTreeItem? parent = null);

    /// <summary>
    /// Lists the children of a given <paramref name="parent"/> group.
    /// </summary>
    /// <param name="parent">The parent group to list children from.</param>
    IEnumerable<IProjectTreeItem> ListChildren(IReadOnlyGroup parent);

    /// <summary>
    /// Removes a change listener.
    /// </summary>
    void RemoveListener(IProjectTreeListener listener);
}
