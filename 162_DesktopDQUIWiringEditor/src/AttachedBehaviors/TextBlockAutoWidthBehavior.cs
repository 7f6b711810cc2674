/*
 * Sets a TextBlock's Width so that text, possibly rotated by a RotateTransform LayoutTransform
 * between -90 and 0 degrees, fits inside its container. The container is the block's Grid cell
 * (with shared size groups taken into account) or the parent's render size. Enabling works like
 * the auto-scroll behavior: Loaded, Unloaded and SizeChanged are hooked, and Loaded re-adds the
 * handlers that Unloaded removes. When a size change alters both dimensions, CalculateWidth gets
 * the container rectangle, turns the rotation angle into a slope, and measures how far the text's
 * top-left and bottom-left corners can run along that slope before leaving the rectangle.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Desktop.Common.UI.Extensions;
using Significance = Siemens.Sizer.Significance;

namespace Desktop.DQ.UI.WiringEditor.AttachedBehaviors
{
    public static class TextBlockAutoWidthBehavior
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(TextBlockAutoWidthBehavior),
                new PropertyMetadata(false, OnIsEnabledChanged));

        [AttachedPropertyBrowsableForType(typeof(TextBlock))]
        public static bool GetIsEnabled(DependencyObject depObj) =>
            (bool)(depObj?.GetValue(IsEnabledProperty) ?? false);

        [AttachedPropertyBrowsableForType(typeof(TextBlock))]
        public static void SetIsEnabled(DependencyObject depObj, bool value) =>
            depObj?.SetValue(IsEnabledProperty, value);

        private static void OnIsEnabledChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            if (depObj is TextBlock textBlock && e.NewValue is bool isEnabled)
            {
                if (isEnabled)
                {
                    textBlock.Loaded += OnTextBlockLoaded;
                    textBlock.Unloaded += OnTextBlockUnloaded;
                    textBlock.SizeChanged += OnTextBlockSizeChanged;
                }
                else
                {
                    textBlock.Loaded -= OnTextBlockLoaded;
                    textBlock.Unloaded -= OnTextBlockUnloaded;
                    textBlock.SizeChanged -= OnTextBlockSizeChanged;
                }
            }
        }

        private static void OnTextBlockLoaded(object sender, RoutedEventArgs e)
        {
            var textBlock = (FrameworkElement)sender;
            textBlock.Unloaded -= OnTextBlockUnloaded;
            textBlock.Unloaded += OnTextBlockUnloaded;
            textBlock.SizeChanged -= OnTextBlockSizeChanged;
            textBlock.SizeChanged += OnTextBlockSizeChanged;
        }

        private static void OnTextBlockUnloaded(object sender, RoutedEventArgs e)
        {
            var textBlock = (FrameworkElement)sender;
            textBlock.Unloaded -= OnTextBlockUnloaded;
            textBlock.SizeChanged -= OnTextBlockSizeChanged;
        }

        private static void OnTextBlockSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only changes that alter width and height in the same event recompute the width; a
            // change to only one dimension is ignored.
            if (e.WidthChanged && e.HeightChanged)
            {
                var textBlock = (TextBlock)sender;
                textBlock.Width = CalculateWidth(textBlock);
            }
        }

        private static double CalculateWidth(TextBlock textBlock)
        {
            var (parent, parentRect) = GetParent(textBlock);
            var slope = CalculateSlope(textBlock);
            // A slope of 0 means the text is not rotated, so it may take the full cell width.
            if (Significance.Compare.Double.IsEqual(slope, 0))
            {
                return parentRect.Width;
            }
            else if (double.IsInfinity(slope))
            {
                return parentRect.Height;
            }
            else
            {
                // Both corners on the text's left side are measured in parent coordinates, and the
                // shorter run wins so the whole thickness of the text band stays inside the
                // rectangle.
                var fittingLength = CalculateFittingLength(
                    textBlock.TranslatePoint(new Point(0.0, 0.0), parent), slope, parentRect);
                var fittingLength2 = CalculateFittingLength(
                    textBlock.TranslatePoint(new Point(0.0, textBlock.ActualHeight), parent), slope, parentRect);
                return Math.Min(fittingLength, fittingLength2);
            }
        }

        private static (FrameworkElement, Rect) GetParent(UIElement textBlock)
        {
            var parent = VisualTreeHelper.GetParent(textBlock).FindVisualParent<FrameworkElement>();
            if (parent is Grid parentGrid)
            {
                double x = 0;
                double y = 0;
                double actualWidth = parentGrid.ActualWidth;
                double actualHeight = parentGrid.ActualHeight;
                // ElementAtOrDefault yields null when the row index has no definition, such as in
                // a Grid without RowDefinitions. The rectangle then keeps y = 0 and the whole grid
                // height.
                var row = parentGrid.RowDefinitions.ElementAtOrDefault(Grid.GetRow(textBlock));
                if (row != null)
                {
                    // Offset is the row's top within the grid, so the rectangle is placed in the
                    // same coordinates that TranslatePoint uses for the text corners.
                    y = row.Offset;
                    actualHeight = GetHeight(parentGrid, row);
                }

                var col = parentGrid.ColumnDefinitions.ElementAtOrDefault(Grid.GetColumn(textBlock));
                if (col != null)
                {
                    x = col.Offset;
                    actualWidth = GetWidth(parentGrid, col);
                }

                var parentRect = new Rect(x, y, actualWidth, actualHeight);
                return (parent, parentRect);
            }
            else
            {
                // For parents other than a Grid, the rectangle starts at the origin and covers the
                // parent's rendered size.
                var parentRect = new Rect(parent.RenderSize);
                return (parent, parentRect);
            }
        }

        private static double CalculateSlope(FrameworkElement textBlock)
        {
            if (textBlock.LayoutTransform is not RotateTransform rotateTransform)
            {
                return 0;
            }

            // Only counter-clockwise rotations up to vertical are supported, so the slope is 0 or
            // negative and the text runs up and to the right.
            if (rotateTransform.Angle is < -90 or > 0)
            {
                throw new InvalidOperationException("Angle is out of supported range [-90;0]");
            }

            // Exactly -90 is mapped to infinity because the floating-point tangent of -π/2 is a
            // large finite number. Other angles give values such as tan(-30°) ≈ -0.577.
            return rotateTransform.Angle == -90 ? double.NegativeInfinity : Math.Tan(rotateTransform.Angle * Math.PI / 180);
        }

        private static double CalculateFittingLength(Point point, double slope, Rect containingRect)
        {
            // Intersects the line through the point with the rectangle's top edge. For point
            // (0,100), slope -1 and a top edge at 0, this gives (100,0) and a length of about
            // 141.4.
            var fittingPoint = new Point((((containingRect.Y - point.Y) / slope) + point.X), containingRect.Y);
            if (!containingRect.Contains(fittingPoint))
            {
                // If the top-edge hit lies outside the rectangle, the right edge is used instead.
                // In the same example with width 50, the hit is (50,50) and the length is about
                // 70.7.
                var actualRight = containingRect.X + containingRect.Width;
                fittingPoint = new Point(actualRight, (slope * (actualRight - point.X)) + point.Y);
            }

            return (fittingPoint - point).Length;
        }

        private static double GetHeight(Grid grid, RowDefinition rowDefinition)
        {
            double? actualHeight = null;
            // In a shared size group, the height is the largest ActualHeight among same-group rows
            // in grids below the nearest shared-size-scope ancestor. If no scope is found, the
            // row's own ActualHeight is used.
            if (!string.IsNullOrEmpty(rowDefinition.SharedSizeGroup))
            {
                var sizeScopeTop = grid.FindVisualParent<UIElement>(uiElement => Grid.GetIsSharedSizeScope(uiElement));
                actualHeight = sizeScopeTop?.FindVisualChildren<Grid>().SelectMany(c => c.RowDefinitions)
                    .Where(colDef => colDef.SharedSizeGroup == rowDefinition.SharedSizeGroup).Max(colDef => colDef.ActualHeight);
            }

            return actualHeight ?? (rowDefinition.ActualHeight);
        }

        private static double GetWidth(Grid grid, ColumnDefinition columnDefinition)
        {
            double? actualWidth = null;
            // Mirrors GetHeight for columns: a shared size group takes the widest same-group
            // column, and otherwise the column's own ActualWidth is used.
            if (!string.IsNullOrEmpty(columnDefinition.SharedSizeGroup))
            {
                var sizeScopeTop = grid.FindVisualParent<UIElement>(uiElement => Grid.GetIsSharedSizeScope(uiElement));
                actualWidth = sizeScopeTop?.FindVisualChildren<Grid>().SelectMany(c => c.ColumnDefinitions)
                    .Where(colDef => colDef.SharedSizeGroup == columnDefinition.SharedSizeGroup).Max(colDef => colDef.ActualWidth);
            }

            return actualWidth ?? (columnDefinition.ActualWidth);
        }
    }
}
