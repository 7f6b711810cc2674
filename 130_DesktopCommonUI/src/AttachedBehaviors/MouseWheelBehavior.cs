using System.Windows;
using System.Windows.Input;

namespace Desktop.Common.UI.AttachedBehaviors
{
    /// <summary>
    ///     While a mouse capture is in place (because for example the scrollbar knob is dragged) prelive MouseWheelEvents
    ///     of the UIElement are not raised.
    ///     With attached Property a scroll event is raised at the parent element even if the mouse is captured.
    ///     (It was introduced for a ScrollViewer containing a Map that captures the mouse while dragging).
    /// </summary>
    public static class MouseWheelBehavior
    {
        public static readonly DependencyProperty IsWheelScrollEnabledProperty =
            DependencyProperty.RegisterAttached("IsWheelScrollEnabled", typeof(bool), typeof(MouseWheelBehavior),
                new UIPropertyMetadata(false, OnIsWheelScrollEnabledChanged));

        public static bool GetIsWheelScrollEnabled(UIElement element)
        {
            return (bool)element.GetValue(IsWheelScrollEnabledProperty);
        }

        public static void SetIsWheelScrollEnabled(UIElement element, bool value)
        {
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
            // Without a capture inside the element, the wheel is taken from it and sent to the
            // parent. With a capture, the element handles the wheel itself.
            if (!uiElement.IsMouseCaptureWithin)
            {
                // Handling the preview also keeps the element's own bubbling MouseWheel handlers,
                // such as an inner ScrollViewer, from running.
                e.Handled = true;
                // A new MouseWheel args instance is needed because the original is now handled.
                // Source marks the element as the origin.
                var eventArgs = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                {
                    RoutedEvent = UIElement.MouseWheelEvent,
                    Source = sender
                };

                // Parent is the logical parent. When it is null or not a UIElement, the wheel
                // event is consumed and forwarded nowhere.
                if (uiElement.Parent is UIElement parentElement)
                {
                    parentElement.RaiseEvent(eventArgs);
                }
            }
            else
            {
                e.Handled = false;
            }
        }
    }
}
