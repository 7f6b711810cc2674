/*
 * A two-way int/string binding converter whose ConvertBack accepts text with stray characters.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Cyravex.Windows.Converters;

public class IntegerConverter : IValueConverter {
	public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		// Only a boxed int is accepted. Its text uses the thread's current culture, not the
		// culture argument.
		if (value is int) {
			return value.ToString();
		}

		throw new Exception("value is not from type integer.");
	}

	public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		if (value is string) {
			string inputString = value as string;
			if (int.TryParse(inputString, out int returnValue)) {
				return returnValue;
			}

			// If parsing fails, every character that char.IsNumber rejects is dropped. For
			// example, "12a3" becomes "123", giving 123, and "-5x" becomes "5", losing the sign.
			string correctedInputString = string.Empty;
			foreach (var item in inputString.ToArray()) {
				if (char.IsNumber(item)) {
					var range = new ReadOnlySpan<char>(item);
					correctedInputString = string.Concat(correctedInputString.AsSpan(), range);
				}
			}

			// Text with no digits gives 0. Too many digits for an int, such as "99999999999",
			// makes Convert.ToInt32 throw OverflowException.
			return string.IsNullOrEmpty(correctedInputString) ? 0 : System.Convert.ToInt32(correctedInputString);
		}

		throw new Exception("value is not from type string.");
	}
}
