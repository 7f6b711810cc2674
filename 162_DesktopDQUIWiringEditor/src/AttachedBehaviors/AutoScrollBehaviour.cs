/*
 * Scrolls a WiringEditor's PART_ScrollViewer horizontally while the mouse moves near its left or
 * right edge, enabled per editor through an attached bool property. Setting the property to true
 * subscribes the editor's Loaded, Unloaded and PreviewMouseMove events, and setting it to false
 * removes all three. Unload drops the Unloaded and mouse handlers, while the still-attached Loaded
 * handler restores them. Each mouse move inside the outer tenth of the viewer's width nudges the
 * offset a small step toward that edge, clamped to the scrollable range.
 */
using System.Windows;
using System.Windows.Input;
using Significance = Siemens.Sizer.Significance;

namespace Desktop.DQ.UI.WiringEditor.AttachedBehaviors
{
    public static class AutoScrollBehaviour
    {
        /// <summary>
        /// Added or subtracted once per PreviewMouseMove event, so the scroll speed depends on how
        /// often mouse moves arrive, not on time.
        /// </summary>
        private const double _horizontalScrollAmount = 0.2;

        public static readonly DependencyProperty EnableAutoHorizontalScrollingProperty =
            DependencyProperty.RegisterAttached("EnableAutoHorizontalScrolling", typeof(bool),
                typeof(AutoScrollBehaviour), new PropertyMetadata(false, OnAutoHorizontalScrollingEnablementChanged));

        [AttachedPropertyBrowsableForType(typeof(WiringEditor))]
        public static bool GetEnableAutoHorizontalScrolling(DependencyObject depObj) =>
            (bool)(depObj?.GetValue(EnableAutoHorizontalScrollingProperty) ?? false);

        [AttachedPropertyBrowsableForType(typeof(WiringEditor))]
        public static void SetEnableAutoHorizontalScrolling(DependencyObject depObj, bool value) =>
            depObj?.SetValue(EnableAutoHorizontalScrollingProperty, value);

        private static void OnAutoHorizontalScrollingEnablementChanged(DependencyObject depObj,
            DependencyPropertyChangedEventArgs e)
        {
            // Targets other than a WiringEditor are ignored, so setting the property on another
            // element has no effect.
            if (depObj is WiringEditor wiringEditor && e.NewValue is bool isEnabled)
            {
                if (isEnabled)
                {
                    wiringEditor.Loaded += OnWiringEditorLoaded;
                    wiringEditor.Unloaded += OnWiringEditorUnloaded;
                    wiringEditor.PreviewMouseMove += OnPreviewMouseMove;
                }
                else
                {
                    wiringEditor.Loaded -= OnWiringEditorLoaded;
                    wiringEditor.Unloaded -= OnWiringEditorUnloaded;
                    wiringEditor.PreviewMouseMove -= OnPreviewMouseMove;
                }
            }
        }

        private static void OnWiringEditorLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is WiringEditor wiringEditor)
            {
                // Removing before adding keeps each handler attached once, since enabling the
                // property has already attached them before the first Loaded.
                wiringEditor.Unloaded -= OnWiringEditorUnloaded;
                wiringEditor.Unloaded += OnWiringEditorUnloaded;
                wiringEditor.PreviewMouseMove -= OnPreviewMouseMove;
                wiringEditor.PreviewMouseMove += OnPreviewMouseMove;
            }
        }

        /// <summary>
        /// Unhooks both handlers on unload; loading the editor again hooks them afresh while the
        /// property is set.
        /// </summary>
        private static void OnWiringEditorUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is WiringEditor wiringEditor)
            {
                wiringEditor.Unloaded -= OnWiringEditorUnloaded;
                wiringEditor.PreviewMouseMove -= OnPreviewMouseMove;
            }
        }

        private static void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (sender is not WiringEditor wiringEditor)
            {
                return;
            }

            var scrollViewer = wiringEditor.PART_ScrollViewer;
            // When the content fits and ScrollableWidth is 0, there is nothing to scroll and the
            // mouse position is not examined.
            if (Significance.Compare.Double.IsGreater(scrollViewer.ScrollableWidth, 0))
            {
                var position = e.GetPosition(scrollViewer);
                // The edge band is 10% of the visible width: with ActualWidth 500, X ≤ 50 scrolls
                // left and X ≥ 450 scrolls right.
                var horizontalScrollingPartition = scrollViewer.ActualWidth * 0.1;
                if (Significance.Compare.Double.IsLowerOrEqual(position.X, horizontalScrollingPartition) &&
                    Significance.Compare.Double.IsGreater(scrollViewer.ContentHorizontalOffset, 0))
                {
                    // Clamped at 0, so an offset of 0.1 becomes 0 rather than -0.1.
                    var horizontalOffset =
                        System.Math.Max(scrollViewer.ContentHorizontalOffset - _horizontalScrollAmount, 0);
                    scrollViewer.ScrollToHorizontalOffset(horizontalOffset);
                }
                else if (Significance.Compare.Double.IsGreaterOrEqual(position.X,
                             scrollViewer.ActualWidth - horizontalScrollingPartition) &&
                         Significance.Compare.Double.IsLower(scrollViewer.ContentHorizontalOffset,
                             scrollViewer.ScrollableWidth))
                {
                    // Clamped at ScrollableWidth so the viewer never scrolls past the end of its
                    // content.
                    var horizontalOffset = System.Math.Min(
                        scrollViewer.ContentHorizontalOffset + _horizontalScrollAmount,
                        scrollViewer.ScrollableWidth);
                    scrollViewer.ScrollToHorizontalOffset(horizontalOffset);
                }
            }
        }
    }
}
