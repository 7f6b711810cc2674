/*
 * Builds menu content from ContextMenuItem data. Items with null Text become Separators, the rest
 * become MenuItems, and SubItems are converted recursively into nested submenus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using Cyravex.Windows.Controls.ContextMenu;

namespace Cyravex.Windows.Converters;

public class MenuItemConverter : IValueConverter {
	public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		if (value == null) {
			return null;
		}

		List<object> menuItems = [];
		// Input that is non-null but not an IEnumerable<ContextMenuItem> makes the cast yield
		// null, so the foreach throws NullReferenceException.
		foreach (var item in value as IEnumerable<ContextMenuItem>) {
			if (item.Text == null) {
				menuItems.Add(new Separator());
				continue;
			}

			// Every generated MenuItem gets the same Name. The four Stretch settings make the item
			// and its header fill the menu's width and height.
			var menuItem = new MenuItem {
				Name = "MenuItem_",
				IsEnabled = item.IsEnabled,
				Icon = item.Icon,
				Header = item.Text,
				Command = item.ContextMenuItemCommand,
				HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
				HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
				VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
				VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
				ItemsSource = item.SubItems == null ? null : (IEnumerable)Convert(item.SubItems, targetType, parameter, culture)
			};
			menuItems.Add(menuItem);
		}
		return menuItems;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
		throw new NotImplementedException();
	}
}
