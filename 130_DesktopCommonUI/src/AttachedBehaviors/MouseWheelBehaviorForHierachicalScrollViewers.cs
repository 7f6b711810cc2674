using Desktop.Common.UI.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Desktop.Common.UI.AttachedBehaviors
{
    /// <summary>
    ///     While a mouse capture is in place (because for example the scrollbar knob is dragged) prelive MouseWheelEvents
    ///     of the UIElement are not raised.
    ///     With attached Property a scroll event is raised at the first ScrollViewer containing a visible Verticalscrollbar at the parent with parent element even if the mouse is captured.
    ///     (It was introduced for a ScrollViewer containing a Map that captures the mouse while dragging).
    /// </summary>
    public static class MouseWheelBehaviorForHierachicalScrollViewers
    {
        public static readonly DependencyProperty IsWheelScrollEnabledProperty =
            DependencyProperty.RegisterAttached(
                "IsWheelScrollEnabled", typeof(bool), typeof(MouseWheelBehaviorForHierachicalScrollViewers),
                new UIPropertyMetadata(false, OnIsWheelScrollEnabledChanged));

        public static bool GetIsWheelScrollEnabled(UIElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return (bool)element.GetValue(IsWheelScrollEnabledProperty);
        }

        public static void SetIsWheelScrollEnabled(UIElement element, bool value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            element.SetValue(IsWheelScrollEnabledProperty, value);
        }

        private static void OnIsWheelScrollEnabledChanged(DependencyObject depObj,
            DependencyPropertyChangedEventArgs e)
        {
            if (depObj is not UIElement control)
            {
                return;
            }

            if (e.NewValue is not bool)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                control.PreviewMouseWheel += OnPreviewMouseWheel;
            }
            else
            {
                control.PreviewMouseWheel -= OnPreviewMouseWheel;
            }
        }

        private static void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            var uiElement = (FrameworkElement)sender;
            // While a capture lies within the element, nothing is done and the original event
            // continues unchanged.
            if (!uiElement.IsMouseCaptureWithin)
            {
                // When no ScrollViewer is returned, nothing is forwarded. Unlike
                // MouseWheelBehavior, the original event is never marked handled, so the element
                // still gets its own wheel handling too.
                var scrollViewer = uiElement.FindVisualParentScrollViewerWithVisibleVerticalScrollBar();

                if (scrollViewer != null)
                {
                    // This forwards the same way as MouseWheelBehavior but targets the found
                    // ScrollViewer directly rather than the logical Parent. The raised MouseWheel
                    // event still bubbles on from there.
                    var eventArgs = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                    {
                        RoutedEvent = UIElement.MouseWheelEvent,
                        Source = sender
                    };
                    scrollViewer.RaiseEvent(eventArgs);
                }
            }
        }
    }
}
