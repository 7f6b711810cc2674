/*
 * Compares a bound number with the number given as the converter parameter and reports the outcome
 * as a ComparisonResult. It uses NaN when either side fails to parse.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Cyravex;

namespace Cyravex.Windows.Converters.Math
{
	public class DoubleComparisonConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Parsing uses the current culture, so text such as "1,5" can read differently
			// depending on system settings.
			if (!double.TryParse(value.ToString(), out double doubleValue))
			{
				return ComparisonResult.NaN;
			}

			if (!double.TryParse(parameter.ToString(), out double compareValue))
			{
				return ComparisonResult.NaN;
			}

			if (doubleValue > compareValue)
			{
				return ComparisonResult.Greater;
			}
			else if (doubleValue < compareValue)
			{
				return ComparisonResult.Smaller;
			}
			else
			{
				// This branch runs only when neither comparison holds. A parsed NaN on either side
				// also fails this equality test and yields ComparisonResult.NaN.
				if(doubleValue == compareValue || System.Math.Abs(doubleValue - compareValue) < double.Epsilon)
				{
					return ComparisonResult.Equal;
				}
				else
				{
					return ComparisonResult.NaN;
				}
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
