/*
 * Negates a bool for WPF bindings in both directions, so Convert and ConvertBack share Toggle.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Windows.Converters;

public class BooleanInvertConverter : IValueConverter {
	static bool Toggle(object value) {
		// Any input that is not a bool, including null, raises ArgumentException.
		if (value is not bool) {
			throw new ArgumentException("The given value is not from the type Boolean");
		}
		return !(bool)value;
	}

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
		return Toggle(value);
	}

	public object ConvertBack(object value, Type targetType, object parameter,
		CultureInfo culture) {
		return Toggle(value);
	}
}
