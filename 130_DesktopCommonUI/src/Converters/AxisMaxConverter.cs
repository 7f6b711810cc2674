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
    /// This is a converter to get the Max value of the axis defined by AxisId(parameter)
    /// from min and max values of each series.
    /// Returns the maximum value of all series in the parameter, which are separated by "|".
    /// </summary>
    public class AxisMaxConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Result never drops below 0, because 0 is the start value and only larger maxima replace
        /// it.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var xPointsMinMaxDictionary = value as Dictionary<string, AxisMinMaxPoints>;
            // Parameter lists axis ids as "a|b". A null parameter becomes an empty string and so
            // matches only an empty id.
            string[] axisIds = System.Convert.ToString(parameter).Split('|');

            double maxValue = 0;

            if (xPointsMinMaxDictionary == null)
            {
                return maxValue;
            }

            foreach (string axisId in axisIds)
            {
                // Unknown ids are skipped. The comparison helper decides "greater" with a
                // tolerance, so nearly equal maxima keep the earlier value.
                if (xPointsMinMaxDictionary.ContainsKey(axisId) && Siemens.Sizer.Significance.Compare.Double.IsGreater(xPointsMinMaxDictionary[axisId].Max, maxValue))
                {
                    maxValue = xPointsMinMaxDictionary[axisId].Max;
                }
            }

            return maxValue;
        }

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
