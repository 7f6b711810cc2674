/*
 * Reads a number stored as an invariant-culture string and shows it formatted for the
 * application's current culture.
 */
using Cyravex.Base.Locale;
using Cyravex.ServiceLocation;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Converters
{
    public class InvariantCultureStringToDoubleCurrentCultureConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and non-string values throw instead of returning a fallback.
            if (value is not string valueString)
            {
                throw new ArgumentException("Value ist not a string.");
            }

            // The culture comes from the locale component, not from the culture argument WPF
            // passes in.
            var cultureToConvert = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            return ToFormattedDoubleString(valueString, cultureToConvert);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private string ToFormattedDoubleString(string value, IFormatProvider cultureToConvert)
        {
            double doubleValue;
            // Parsing under the invariant culture accepts "1.5", which a German current culture
            // then shows as "1,5". Text that cannot be parsed yields that culture's NaN string.
            var isDouble = double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleValue);
            if (!isDouble)
            {
                return double.NaN.ToString(cultureToConvert);
            }

            return doubleValue.ToString(cultureToConvert);
        }
    }
}
