/*
 * Appends the converter parameter to the bound value with Separator between them, leaving out the
 * separator when either side is empty.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Windows.Converters.String
{
	public class StringSuffixConverter : IValueConverter
	{
		public string Separator { get; set; } = ".";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string parameterString = ConvertToString(parameter);
			string valueString = ConvertToString(value);

			bool isParameterEmpty = string.IsNullOrWhiteSpace(parameterString);
			bool isValueEmpty = string.IsNullOrWhiteSpace(valueString);

			// Whitespace-only text counts as empty on both sides. "report" and "pdf" give
			// "report.pdf", "report" and "  " give "report", and two empty sides give an empty
			// string.
			if (isParameterEmpty && isValueEmpty)
			{
				return string.Empty;
			}
			else if (isParameterEmpty)
			{
				return valueString;
			}
			else if (isValueEmpty)
			{
				return parameterString;
			}

			return valueString + this.Separator + parameterString;
		}

        /// <summary>
        /// Null or whitespace-only input becomes string.Empty, so the checks in Convert deal with
        /// only one empty form.
        /// </summary>
        private static string ConvertToString(object value)
        {
            string? valueAsString = value?.ToString();

            if (string.IsNullOrWhiteSpace(valueAsString))
            {
				return string.Empty;
            }

			return valueAsString!;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
