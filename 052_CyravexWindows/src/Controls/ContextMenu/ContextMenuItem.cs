using System.Collections.Generic;
using System.Windows.Input;

namespace Cyravex.Windows.Controls.ContextMenu;

/// <summary>
/// One entry of a context menu as view models describe it; MenuItemConverter turns it into a MenuItem. An
/// entry without text stands for a separator.
/// </summary>
public class ContextMenuItem
{
    public string Text { get; set; }

    public object Icon { get; set; }

    public bool IsEnabled { get; set; } = true;

    public ICommand ContextMenuItemCommand { get; set; }

    public IList<ContextMenuItem> SubItems { get; set; }
}
