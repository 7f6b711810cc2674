/*
 * Fills a composite format string, taken from the converter parameter, with the bound values.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Windows.Converters.String
{
    public class StringFormatConverter : IMultiValueConverter
	{
		private static object ReplaceUnset(object value)
		{
            // Null and DependencyProperty.UnsetValue both become empty strings, so "{0} of {1}"
            // with 3 and an unset value gives "3 of ".
            if (value == null || value == DependencyProperty.UnsetValue)
            {
				return string.Empty;
            }
            return value;
		}

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
            string? targetTemplate = parameter?.ToString();

            if (targetTemplate == null)
                throw new ArgumentException("parameter is not set");

            object[] parsedParameters = values.Select(ReplaceUnset).ToArray();
            // No format provider is passed, so numbers and dates follow the current culture. A
            // placeholder index beyond the number of values makes string.Format throw a
            // FormatException.
            return string.Format(targetTemplate, parsedParameters);
        }

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
