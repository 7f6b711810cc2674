/*
 * Turns a count or a list of strings into a one-way boolean for bindings. The result is true for
 * an int of at least 1 or a non-empty string sequence, and false for anything else.
 */
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Converters
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Windows.Data;

	public class CountToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// For example, 0 and -2 give false and 3 gives true. Null or any other type also ends
			// in false.
			if (value is int)
			{
				if ((int)value >= 1)
				{
					return (true);
				}
			}
			else if (value is IEnumerable<string> && ((IEnumerable<string>)value).Any())
			{
				return (true);
			}

			return (false);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Binding back is not possible; this converter only works one way.
			throw (new NotSupportedException());
		}
	}
}
