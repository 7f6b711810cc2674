/*
 * Turns a number into a Thickness on one side, chosen by a Dock name passed as the converter
 * parameter. The other three sides are zero.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cyravex.Windows.Converters;

public class TableOfContentsMarginConverter : IValueConverter {
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
		if (value == null) {
			return default(Thickness);
		}

		// A null parameter throws NullReferenceException here. An unknown name gives a zero
		// Thickness. A numeric string such as "7" parses to an undefined Dock and reaches the
		// default case, which throws.
		if (!Enum.TryParse(parameter.ToString(), out Dock sideParameter)) {
			return default(Thickness);
		}

		// For example, value 12 with parameter "Top" gives Thickness(0, 12, 0, 0).
		double valueDouble = System.Convert.ToDouble(value);
		switch (sideParameter) {
			case Dock.Left:
				return new Thickness(valueDouble, 0, 0, 0);

			case Dock.Top:
				return new Thickness(0, valueDouble, 0, 0);

			case Dock.Right:
				return new Thickness(0, 0, valueDouble, 0);

			case Dock.Bottom:
				return new Thickness(0, 0, 0, valueDouble);

			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
		throw new NotImplementedException();
	}
}
