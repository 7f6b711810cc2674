/*
 * Subtracts every later bound value from the first and never returns less than zero.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Cyravex.Windows.Converters.Math
{
	public class DifferenceConverter : IMultiValueConverter
	{
		/// <summary>
		/// Only strings and doubles are read. Strings are parsed with the invariant culture and may
		/// contain thousands separators, so "1,200.5" gives 1200.5. Failed parses, ints and any
		/// other type count as 0.
		/// </summary>
		private double ConvertStringinDouble(object number)
		{
			if (number is string)
			{
				double parsed;
				return double.TryParse(number.ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsed) ? parsed : 0;
			}
			else if (number is double)
			{
				return System.Convert.ToDouble(number);
			}
			else
			{
				return 0;
			}
		}

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values == null || !values.Any())
			{
				return 0.0;
			}

			double result = ConvertStringinDouble(values.First());

			for (int i = 1; i < values.Length; i++)
			{
				var number = ConvertStringinDouble(values[i]);
				result -= number;
			}

			// For example, "100", 30.0 and 5 give 100 - 30 - 0 = 70, and 10 minus 25 clamps to 0.
			return result < 0 ? 0 : result;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
