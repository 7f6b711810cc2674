// ToDoubleConverter: binds a numeric value to a double field and back (missing from the first commit; BufferTimeDoubleConvert derives from it).
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.Views.Converters
{
    public class ToDoubleConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 0d : System.Convert.ToDouble(value, culture);
        }

        /// <summary>Hands the double back as the bound property's type (int, decimal, ...).</summary>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (value == null) return null;
            if (type == typeof(object) || type == typeof(double)) return System.Convert.ToDouble(value, culture);
            return System.Convert.ChangeType(Math.Round(System.Convert.ToDouble(value, culture)), type, culture);
        }
    }
}
