using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Desktop.Common.UI.AttachedBehaviors
{
    /// <summary>
    /// Attached property used to release the mouse capture if the mouse button is not pressed anymore.
    /// This is useful for example when you press down the mouse on a scrollbar knob and release the
    /// mouse button outside the applicationwindow. Without this behavior the scrollbar never calls
    /// the OnMouseCaptureLost/OnMouseUp/OnLostMouseCapture events and the scrollbar is shown as pressed
    /// for reentering the application.
    /// </summary>
    public static class MouseMoveBehavior
    {
        /// <summary>
        /// The field name lacks the usual Property suffix. XAML still resolves the attached
        /// property through the Get/Set pair and the registered name.
        /// </summary>
        public static readonly DependencyProperty DropPressedMouseMove =
            DependencyProperty.RegisterAttached("DropPressedMouseMove", typeof(bool), typeof(MouseMoveBehavior),
                new UIPropertyMetadata(false, OnDropPressedMouseMoveChanged));

        public static bool GetDropPressedMouseMove(UIElement element)
        {
            return (bool)element.GetValue(DropPressedMouseMove);
        }

        public static void SetDropPressedMouseMove(UIElement element, bool value)
        {
            element.SetValue(DropPressedMouseMove, value);
        }

        private static void OnDropPressedMouseMoveChanged(DependencyObject depObj,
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

            // The callback runs only when the value changes, so repeated true assignments add the
            // handler once.
            if ((bool)e.NewValue)
            {
                control.PreviewMouseMove += PreviewMouseMove;
            }
            else
            {
                control.PreviewMouseMove -= PreviewMouseMove;
            }
        }

        /// <summary>
        /// This preview tunnelling handler runs for moves over this element and its descendants
        /// before their own MouseMove handlers.
        /// </summary>
        private static void PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (sender is not UIElement control)
            {
                return;
            }

            if (e.LeftButton == MouseButtonState.Released && control.IsMouseCaptureWithin)
            {
                e.MouseDevice.Capture(null);
            }
        }
    }
}
