using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Lays its children out in a single row, left to right, each stretched to the panel's full
    /// height.
    /// </summary>
    public class UniformPanel: Panel
    {
        /// <summary>
        /// Sums the children's desired widths and takes the tallest height, e.g. widths 30 and 50
        /// with infinite width give 80.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            double width = 0;
            double height = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(availableSize);

                width += child.DesiredSize.Width;
                height = Math.Max(height, child.DesiredSize.Height);
            }

            // A finite constraint replaces the summed size, so the panel claims all the space it
            // is offered.
            if (!double.IsInfinity(availableSize.Width))
            {
                width = availableSize.Width;
            }

            if (!double.IsInfinity(availableSize.Height))
            {
                height = availableSize.Height;
            }

            var ret = new Size(width, height);
            return ret;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            List<double> desiredWidths = InternalChildren.OfType<UIElement>().Select(c => c.DesiredSize.Width).ToList();
            double widthWithoutExtra = InternalChildren.Count > 0 ? finalSize.Width / InternalChildren.Count : finalSize.Width;
            // Spreads leftover space evenly: final width 200 with desired widths 40 and 60 gives
            // +50 each, so the children get 90 and 110.
            double negativeWidth = GetExtraWidthPerItem(finalSize.Width, desiredWidths);
            // Width 60 with desired widths 20 and 100 gives -30 each, which would make the first
            // child negative, so every child gets an equal 30 instead.
            bool isNegativeWidth = ItemsResultInNegativeWidth(negativeWidth, desiredWidths);
            double left = 0;

            for (int i = 0; i < InternalChildren.Count; i++)
            {
                var child = InternalChildren[i];
                double width = isNegativeWidth ? widthWithoutExtra : child.DesiredSize.Width + negativeWidth;

                child.Arrange(new Rect(left, 0, width, finalSize.Height));
                left += width;
            }

            return finalSize;
        }

        private bool ItemsResultInNegativeWidth(double extraWidthPerItem, List<double> desiredWidths)
        {
            // The count check runs first because Min throws on an empty list.
            return desiredWidths.Count > 0 && extraWidthPerItem < 0 && Math.Abs(extraWidthPerItem) > desiredWidths.Min();
        }

        private double GetExtraWidthPerItem(double finalWidth, List<double> desiredWidths)
        {
            var extraWidth = finalWidth - desiredWidths.Sum();

            // Guards against dividing by zero when there are no children.
            if (InternalChildren.Count > 0)
            {
                return extraWidth / InternalChildren.Count;
            }

            return extraWidth;
        }
    }
}
