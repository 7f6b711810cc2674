using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DropHandlers;

/// <summary>
/// Determines a handler for a drag and drop target dependent on its control type
/// </summary>
internal static class DropHandlerFactory
{
    /// <summary>
    /// Gets a fitting drag and drop target handler dependent on the <paramref name="associatedObject"/> control type
    /// </summary>
    public static DropHandler GetHandler(FrameworkElement associatedObject)
    {
        // Order matters: a more derived control type must come before its base, or the base case
        // matches first.
        return associatedObject switch
        {
            ListBox listBox => new ListBoxDropHandler(listBox),
            TreeView treeView => new TreeViewDropHandler(treeView),
            _ => new DefaultHandler(associatedObject)
        };
    }
}
