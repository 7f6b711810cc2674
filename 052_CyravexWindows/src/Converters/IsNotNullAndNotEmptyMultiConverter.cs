/*
 * A multi-binding converter that returns true only when every bound value passes CheckSingleValue,
 * so it fails on null, on an empty sequence and on a zero double.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Cyravex.Windows.Converters;

public class IsNotNullAndNotEmptyMultiConverter : IMultiValueConverter {
	static bool CheckSingleValue(object value) {
		if (value == null) {
			return false;
		}

		// A string is an IEnumerable of char, so "" fails here. A collection with one element
		// passes even if that element is null.
		if (value is IEnumerable) {
			return ((IEnumerable)value).Cast<object>().Any();
		}

		if (value.GetType().GetElementType() == typeof(string)) {
			return !string.IsNullOrEmpty(value.ToString());
		}

		// Only +0.0 and -0.0 have an absolute value below double.Epsilon, so only an exact zero
		// counts as empty.
		if (value is double doubleValue && System.Math.Abs(doubleValue) < double.Epsilon) {
			return false;
		}

		if (value is double doubleValue2 && System.Math.Abs(doubleValue2) < double.Epsilon) {
			return false;
		}

		return true;
	}

	public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
		// An empty or null values array gives false rather than a vacuous true.
		if (values == null || !values.Any()) {
			return false;
		}

		foreach (var value in values) {
			if (!CheckSingleValue(value)) {
				return false;
			}
		}

		return true;
	}

	public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
		throw new NotImplementedException();
	}
}
