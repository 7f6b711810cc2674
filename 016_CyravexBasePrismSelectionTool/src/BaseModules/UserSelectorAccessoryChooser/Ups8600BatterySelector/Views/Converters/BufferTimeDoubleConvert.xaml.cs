using System;
using System.Globalization;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.Views.Converters
{
    public class BufferTimeDoubleConvert : ToDoubleConverter
    {
        /// <summary>
        /// A NaN coming back from the view, such as from an emptied field, becomes 0 instead of
        /// going through the base conversion; every other value goes to the base.
        /// </summary>
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is double d && double.IsNaN(d))
            {
                return 0d;
            }
            return base.ConvertBack(value, targetType, parameter, culture);
        }
    }
}
