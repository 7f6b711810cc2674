/*
 * Indents a TreeViewItem in proportion to its nesting depth, using the Length set on the converter
 * as the step per level.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cyravex.Windows.Converters;

public class LeftMarginMultiplierConverter : IValueConverter {
	public double Length {
		get;
		set;
	}

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
		var item = value as TreeViewItem;

		// For example, Length 19 at depth 2 gives a left margin of 38. Input that is not a
		// TreeViewItem gets a zero margin.
		var leftMarginThickness = item is null ? new Thickness(0) : new Thickness(Length * item.GetDepth(), 0, 0, 0);

		return leftMarginThickness;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
		throw new NotImplementedException();
	}
}
