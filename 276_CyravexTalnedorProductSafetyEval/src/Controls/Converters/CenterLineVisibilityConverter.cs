/*
 * Shows a center line only when the middle area is empty but both outer areas have items, taking
 * the three area item lists as multi-binding values.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters
{
    public class CenterLineVisibilityConverter : IMultiValueConverter
    {
        /// <inheritdoc />
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
                return Binding.DoNothing;

            // Fewer or more than three values, or any value that is not an IList, leave the target
            // unchanged.
            if (values.Length != 3 ||
                !(values[0] is IList) ||
                !(values[1] is IList) ||
                !(values[2] is IList))
                return Binding.DoNothing;

            var area1Items = (IList)values[0];
            var area2Items = (IList)values[1];
            var area3Items = (IList)values[2];

            // Counts 1,0,2 show the line, while 1,1,2 or 0,0,2 collapse it.
            if (area2Items.Count < 1 && area1Items.Count > 0 && area3Items.Count > 0)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        /// <inheritdoc />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return targetTypes.Select(t => Binding.DoNothing).ToArray();
        }
    }
}
