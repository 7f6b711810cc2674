/*
 * Describes a named renderer with a rectangular area, given by its start point and size, and its
 * context menu items.
 */
using Cyravex.Windows.Controls.ContextMenu;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml ;

public interface IActionXamlRenderer
{
    double AreaHeight { get; set; }
    double AreaWidth { get; set; }
    double AreaStartX { get; set; }
    double AreaStartY { get; set; }
    /// <summary>
    /// Get-only, so callers change the items in the list instead of replacing the list.
    /// </summary>
    IList<ContextMenuItem> ContextMenuItems { get; }
    string Name { get; }
}
