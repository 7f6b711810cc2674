/*
 * Finds a TreeViewItem's nesting depth by walking the visual tree. The parent lookup climbs until
 * it meets a TreeViewItem or the owning TreeView, and GetDepth recurses on each parent it finds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyravex.Windows.Converters;

public static class TreeViewItemExtensions {
	public static int GetDepth(this TreeViewItem item) {
		// A top-level item reaches the TreeView first, gets null, and has depth 0. Its child has
		// depth 1.
		while (item.GetSelectedTreeViewItemParent() != null) {
			var tViParent = item.GetSelectedTreeViewItemParent();
			if (tViParent != null) {
				return tViParent.GetDepth() + 1;
			}
		}

		return 0;
	}


	public static TreeViewItem? GetSelectedTreeViewItemParent(this TreeViewItem item) {
		var parent = VisualTreeHelper.GetParent(item);
		// Skips intermediate visuals such as panels and presenters between nested items.
		while (parent != null && parent is not TreeViewItem && parent is not TreeView) {
			parent = VisualTreeHelper.GetParent(parent);
		}

		return parent as TreeViewItem;
	}
}
