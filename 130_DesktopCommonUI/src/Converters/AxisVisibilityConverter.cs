/*
 * Tells whether a chart axis exists: it returns true when the axis id given as parameter is a key
 * in the per-axis min/max dictionary, and false otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Desktop.Common.UI.DataTypes;
using Cyravex.Base.Ui.Controls;

namespace Desktop.Common.UI.Converters
{
    /// <summary>
    /// This is a converter to determine whether the axis defined by AxisId(parameter)
    /// is present in the min and max values of the series.
    /// </summary>
    public class AxisVisibilityConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var xPointsMinMaxDictionary = value as Dictionary<string, AxisMinMaxPoints>;
                string axisId = System.Convert.ToString(parameter);

                if (xPointsMinMaxDictionary == null)
                {
                    // When the value is not that dictionary, Binding.DoNothing keeps the target's
                    // current value instead of changing it.
                    return Binding.DoNothing;
                }

                // A null parameter is converted to an empty string and is looked up like any other
                // key.
                return xPointsMinMaxDictionary.ContainsKey(axisId);
            }
            catch (Exception)
            {
                // Exceptions yield null rather than a bool.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
