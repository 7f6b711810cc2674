/*
 * Returns true for null, for an empty sequence (including an empty string) and for a zero double.
 * Convert is virtual so subclasses can reinterpret the result.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Cyravex.Windows.Converters;

public class IsNullOrEmptyConverter : IValueConverter {
	public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
		if (value == null) {
			return true;
		}

		// Enumerates only up to the first element, so a nonempty sequence returns false quickly.
		if (value is IEnumerable) {
			return !((IEnumerable)value).Cast<object>().Any();
		}

		if (value.GetType().GetElementType() == typeof(string)) {
			return string.IsNullOrEmpty(value.ToString());
		}

		// Abs below double.Epsilon holds only for 0.0 and -0.0, so 0.5 returns false.
		if (value is double doubleValue && System.Math.Abs(doubleValue) < double.Epsilon) {
			return true;
		}

		if (value is double doubleValue2 && System.Math.Abs(doubleValue2) < double.Epsilon) {
			return true;
		}

		return false;
	}

	public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
		throw new NotImplementedException();
	}
}
