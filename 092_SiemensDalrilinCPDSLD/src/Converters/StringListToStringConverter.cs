/*
 * Joins a List<string> into one string with one item per line. Null or any other value type yields
 * null. Converting back throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.SLD.Converters
{
    internal class StringListToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var list = value as List<string>;
            return list != null ? string.Join(Environment.NewLine, list) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
