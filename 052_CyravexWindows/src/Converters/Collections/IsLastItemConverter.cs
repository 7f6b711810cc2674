/*
 * Tells whether an item container is the last one in its parent items control. It returns false
 * for anything that is not a dependency object or when the lookup throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cyravex.Windows.Converters.Collections
{
	public class IsLastItemConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is not DependencyObject dependencyObject)
            {
                return false;
            }

			try
			{
                ItemsControl? parentItemsControl = ItemsControl.ItemsControlFromItemContainer(dependencyObject);
                int? itemIndex = parentItemsControl?.ItemContainerGenerator.IndexFromContainer(dependencyObject);
                // The result is true when the container's index equals Items.Count - 1, such as
                // index 4 of 5 items. It is also true when no parent items control is found,
                // because both sides of the comparison are then null.
                return (parentItemsControl?.Items.Count - 1 == itemIndex) || (parentItemsControl == null && itemIndex == null);
            }
			catch(Exception e)
			{
				Console.WriteLine(e);
				return false;
			}
        }

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
