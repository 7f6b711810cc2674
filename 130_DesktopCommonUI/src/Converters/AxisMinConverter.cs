/*
 * Gives a chart axis minimum by looking up the axis id passed as parameter in a dictionary of
 * per-axis min/max points and returning its Min, falling back to 0.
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
    /// This is a converter to get the Min value of the axis defined by AxisId(parameter)
    /// from min and max values of each series.
    /// </summary>
    public class AxisMinConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var xPointsMinMaxDictionary = value as Dictionary<string, AxisMinMaxPoints>;
                // A null parameter becomes an empty string, which simply misses the lookup.
                string axisId = System.Convert.ToString(parameter);

                if (xPointsMinMaxDictionary != null && xPointsMinMaxDictionary.ContainsKey(axisId))
                {
                    return xPointsMinMaxDictionary[axisId].Min;
                }
                // The result is always a boxed double, so a missing dictionary, a missing key or a
                // thrown exception all yield 0.
                return 0d;
            }
            catch (Exception)
            { 
                return 0d;
            }
        }

        /// <summary>
        /// Leaves the source untouched, so the binding is one-way only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
