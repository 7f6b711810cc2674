/*
 * Decides whether a base line is shown between neighbouring layout areas, taking the item lists of
 * the three areas as multi-binding values and a BaseLineVisibilityConverterMode as the converter
 * parameter.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters
{
    /// <summary>
    /// Determines whether a base line should be rendered.
    /// </summary>
    public class BaseLineVisibilityConverter : IMultiValueConverter
    {
        /// <inheritdoc />
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || parameter == null)
                return Binding.DoNothing;

            // Exactly three values, each an IList, are required; anything else leaves the target
            // unchanged.
            if (values.Length != 3 ||
                !(values[0] is IList) ||
                !(values[1] is IList) ||
                !(values[2] is IList))
                return Binding.DoNothing;

            if (!(parameter is BaseLineVisibilityConverterMode mode))
                return Binding.DoNothing;

            var area1Items = (IList)values[0];
            var area2Items = (IList)values[1];
            var area3Items = (IList)values[2];

            switch (mode)
            {
                // Between area 1 and 2.
                case BaseLineVisibilityConverterMode.Area1To2:
                    // The line between areas 1 and 2 needs items in area 1 and in some later area;
                    // counts 2,0,1 show it, while 0,3,1 collapse it.
                    if (area1Items.Count > 0 && (area2Items.Count > 0 || area3Items.Count > 0))
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;

                // Between area 2 and 3.
                case BaseLineVisibilityConverterMode.Area2To3:
                    // Mirrored rule: area 3 must have items and so must some earlier area; counts
                    // 0,2,1 show it, while 4,1,0 collapse it.
                    if (area3Items.Count > 0 && (area2Items.Count > 0 || area1Items.Count > 0))
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
            }

            // A mode not handled by the switch collapses the line.
            return Visibility.Collapsed;
        }

        /// <inheritdoc />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One DoNothing per target type, so nothing is written back to any source.
            return targetTypes.Select(t => Binding.DoNothing).ToArray();
        }
    }
}
