/*
 * Divides the first bound number by each following one in turn. Doubles are taken directly,
 * everything else is parsed as invariant-culture text, and entries that do not parse are skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Cyravex.Windows.Converters.Math
{
    public class DivisionValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            List<double> numbers = new();

            // Convert values to double and collect them
            foreach (var value in values)
            {
                if (value is double doubleValue)
                {
                    numbers.Add(doubleValue);
                }
                else
                {
                    // NumberStyles.Any accepts signs, thousands separators, currency symbols and
                    // exponents. A null value becomes an empty string, fails to parse and is
                    // skipped.
                    if (double.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
                    {
                        numbers.Add(parsedValue);
                    }
                }
            }

            // If no valid numbers found, return 0
            if (!numbers.Any())
            {
                return 0.0;
            }

            // A zero dividend always gives zero
            if (numbers[0] == 0)
            {
                return 0.0;
            }

            // Remove all numbers that are not positive
            numbers = numbers.Where(item => item > 0).ToList();

            // Perform the division
            double result = numbers.FirstOrDefault();
            // The filter runs after the zero check, so a negative first entry no longer acts as
            // the dividend: -10 then 2 leave only 2, which is returned. With no positive numbers
            // left, FirstOrDefault yields 0. A normal case: 100, "4" and 5 give 100 / 4 / 5 = 5.
            for (int i = 1; i < numbers.Count; i++)
            {
                result /= numbers[i];
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
