using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels.SafetyLayoutModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters
{
    /// <summary>
    /// Determines whether to render a line.
    /// </summary>
    public class LineVisibilityConverter : IMultiValueConverter
    {
        /// <inheritdoc />
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Null checks.
            if (values == null || values.Length != 2 || parameter == null)
                return Binding.DoNothing;

            // Type checks.
            if (!(values[0] is SafetyLayout))
                return Binding.DoNothing;

            // The subject may be an area item or an item inside a block's TopItems or BottomItems.
            // Null cannot be located and is ignored.
            if (values[1] == null)
                return Binding.DoNothing;

            // The mode must be passed as the enum value, not as a string.
            if (!(parameter is LineVisibilityConverterMode mode))
                return Binding.DoNothing;

            var safetyLayout = (SafetyLayout)values[0];
            var subject = values[1];

            // An area whose items source is null counts as empty.
            var area1List = safetyLayout.Area1ItemsSource ?? new List<object>();
            var area2List = safetyLayout.Area2ItemsSource ?? new List<object>();
            var area3List = safetyLayout.Area3ItemsSource ?? new List<object>();

            // helper - we can index over this
            var areas = new List<IList>
            {
                area1List,
                area2List,
                area3List
            };

            // 1) Find out whether subject is an element of any area:
            var areaIndex = -1;
            // The first area that contains the subject wins, and later areas are not searched.
            for (var i = 0; i < areas.Count; i++)
            {
                if (areas[i].Contains(subject))
                {
                    areaIndex = i;
                    break;
                }
            }

            // 2) If subject is found in an area, do left/right line checks:
            if (areaIndex != -1)
            {
                var area = areas[areaIndex];
                var itemIndex = area.IndexOf(subject);
                var itemCount = area.Count;

                // LeftLine and RightLine return a bool, while every other outcome of this
                // converter is Visibility.Hidden.
                switch (mode)
                {
                    // For example, a subject at index 0 of area 2 gets a left line only if area 1
                    // has items.
                    case LineVisibilityConverterMode.LeftLine:
                        // Show if it's not the first item in that area,
                        // or if there's any non‐empty area strictly to the left.
                        return itemIndex > 0 || areas.Any(a => areas.IndexOf(a) < areaIndex && a.Count > 0);

                    case LineVisibilityConverterMode.RightLine:
                        // Show if it's not the last item in that area,
                        // or if there's any non‐empty area strictly to the right.
                        return itemIndex < itemCount - 1 || areas.Any(a => areas.IndexOf(a) > areaIndex && a.Count > 0);

                    default:
                        return Visibility.Hidden;
                }
            }

            // 3) If we didn’t find "subject" in any area, maybe it’s a Block in one of those areas.
            //    We'll interpret subject as a Block:
            Block searchBlock = null;

            // Look for the block that contains `subject` in TopItems or BottomItems:
            for (var i = 0; i < areas.Count; i++)
            {
                // Only Block entries are examined. The break leaves just this inner loop, so a
                // match in a later area replaces one found earlier.
                foreach (var item in areas[i])
                {
                    if (item is Block block && (block.TopItems.Contains(subject) || block.BottomItems.Contains(subject)))
                    {
                        areaIndex = i;
                        searchBlock = block;
                        break;
                    }
                }
            }

            // The block's position in its area decides the lines, by the same rules as for a
            // direct item.
            if (areaIndex != -1)
            {
                // Block is in area #areaIndex
                var area = areas[areaIndex];
                var blockIndex = area.IndexOf(searchBlock);
                var areaCount = area.Count;

                switch (mode)
                {
                    case LineVisibilityConverterMode.LeftLine:
                        return blockIndex > 0 || areas.Any(a => areas.IndexOf(a) < areaIndex && a.Count > 0);

                    case LineVisibilityConverterMode.RightLine:
                        return blockIndex < areaCount - 1 || areas.Any(a => areas.IndexOf(a) > areaIndex && a.Count > 0);

                    default:
                        return Visibility.Hidden;
                }
            }

            // Subjects found neither directly nor inside a block are hidden.
            return Visibility.Hidden;
        }

        /// <inheritdoc />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return targetTypes.Select(t => Binding.DoNothing).ToArray();
        }
    }
}
