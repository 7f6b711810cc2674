/*
 * Turns an element's Tag into a hover flag: while MouseOverTracking is true, entering the element
 * sets Tag to true and leaving it sets Tag to false, so styles or bindings can react to Tag.
 * Turning tracking off detaches both handlers but leaves Tag at its last value.
 */
using System.Windows;
using System.Windows.Input;

namespace Desktop.Common.UI.AttachedBehaviors
{
    public static class MouseOverBehavior
    {
        public static readonly DependencyProperty MouseOverTrackingProperty =
            DependencyProperty.RegisterAttached("MouseOverTracking", typeof(bool), typeof(MouseOverBehavior),
                new UIPropertyMetadata(false, OnMouseOverTrackingChanged));

        public static bool GetMouseOverTracking(UIElement element)
        {
            return (bool)element.GetValue(MouseOverTrackingProperty);
        }

        public static void SetMouseOverTracking(UIElement element, bool value)
        {
            element.SetValue(MouseOverTrackingProperty, value);
        }

        private static void OnMouseOverTrackingChanged(DependencyObject depObj,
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

            // The callback runs only when the value actually changes, so setting true twice does
            // not subscribe the handlers twice.
            if ((bool)e.NewValue)
            {
                control.MouseEnter += OnMouseEnter;
                control.MouseLeave += OnMouseLeave;
            }
            else
            {
                control.MouseEnter -= OnMouseEnter;
                control.MouseLeave -= OnMouseLeave;
            }
        }

        /// <summary>
        /// Overwrites whatever Tag held before, so the element cannot use Tag for anything else
        /// while tracking is on.
        /// </summary>
        private static void OnMouseLeave(object sender, MouseEventArgs e)
        {
            ((FrameworkElement)sender).Tag = false;
        }

        private static void OnMouseEnter(object sender, MouseEventArgs e)
        {
            ((FrameworkElement)sender).Tag = true;
        }
    }
}
