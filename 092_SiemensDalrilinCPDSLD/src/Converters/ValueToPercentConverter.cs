/*
 * Multiplies the value, parsed with the binding culture, by 100 and appends "%", so 0.25 becomes
 * "25%". The number text itself follows the current culture.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.SLD.Converters
{
    internal class ValueToPercentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (System.Convert.ToDouble(value, culture) * 10 * 10) + "%";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
