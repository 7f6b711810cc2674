/*
 * Joins the text of the bound values with Separator, leaving out values that are null, empty or
 * only whitespace.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Cyravex.Windows.Converters.String
{
	public class StringJoinConverter : IMultiValueConverter
	{
		public string Separator { get; set; } = ".";

		public object? Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values == null)
			{
				// A null values array yields null, not an empty string.
				return null;
            }

			IEnumerable<string?> parsedValues = values.Select(value =>
			{
				if (value == null)
				{
					return null;
				}

				return value.ToString();
			});

			// With the default separator, "a", null, " " and 5 give "a.5". If no value remains,
			// the result is an empty string.
			IEnumerable<string> validStrings = parsedValues.Where(stringValue => !string.IsNullOrWhiteSpace(stringValue))!;

			return string.Join(Separator, validStrings);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
