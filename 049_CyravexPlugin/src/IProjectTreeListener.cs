using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides event handlers for providing opportunities for the plugin
/// to participate in the copy, cut, move, paste and remove actions.
/// </summary>
[PublicAPI]
public interface IProjectTreeListener
{
    /// <summary>
    /// A new graph is being copied to <paramref name="items"/>, and <see cref="OnMoved"/> will be called.
    /// The plugin may return state that will be restored on a successful move using <see cref="OnPasted"/>..
    /// </summary>
    object? OnCopy(IEnumerable<IProjectTreeItem> items);
    
    /// <summary>
    /// A new graph is being copied to <paramref name="items"/>, and <see cref="OnMoved"/> will be called.
    /// The plugin may return state that will be restored on a successful move using <see cref="OnPasted"/>..
    /// </summary>
    object? OnCut(IEnumerable<IProjectTreeItem> items);
    
    /// <summary>
    /// A safe event to adjust the graph when elements have been moved.
    /// </summary>
    void OnMoved(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup source, IProjectTreeGroup target);
    

    /// <summary>
    /// A safe event to adjust the graph when elements have been moved. A potential buffer is passed as <paramref name="states"/>. 
    /// </summary>
    void OnPasted(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup target, IEnumerable<object?> states);


    /// <summary>
    /// A safe event to adjust the graph when elements have been removed.
    /// </summary>
    void OnRemoved(IEnumerable<IProjectTreeItem> items);
}
