/*
 * Maps the base empty-check to a Visibility: empty values are collapsed, not hidden, and others
 * are visible. The "Invert" parameter swaps the two outcomes.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Cyravex.Windows.Converters;

public class IsNullOrEmptyVisibilityConverter : IsNullOrEmptyConverter {
	public const string Invert = "Invert";

	public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
		var invert = parameter != null && parameter.ToString() == Invert;
		bool isNullOrEmpty;
		// The base result is round-tripped through its string form. A result that does not parse
		// as bool is treated as not empty.
		if (!bool.TryParse(base.Convert(value, targetType, parameter, culture).ToString(), out isNullOrEmpty)) {
			return invert ? Visibility.Collapsed : Visibility.Visible;
		}

		if (isNullOrEmpty) {
			return invert ? Visibility.Visible : Visibility.Collapsed;
		}

		return invert ? Visibility.Collapsed : Visibility.Visible;
	}
}
