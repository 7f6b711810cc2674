/*
 * Two attached bools control scrolling. Show calls BringIntoView on the element when it turns
 * true. RequestBringIntoView, when false, marks the element's RequestBringIntoView events handled,
 * so ancestors such as a ScrollViewer do not scroll to it.
 */
using System.Windows;

namespace Cyravex.Windows.Behaviors
{
    public static class RequestBringIntoViewBehavior
    {
        public static readonly DependencyProperty ShowProperty =
            DependencyProperty.RegisterAttached("Show", typeof(bool), typeof(RequestBringIntoViewBehavior), new PropertyMetadata(false, OnShowPropertyChanged));

        /// <summary>
        /// Defaults to true, which means no handler is attached; only setting it to false attaches
        /// one.
        /// </summary>
        public static readonly DependencyProperty RequestBringIntoViewProperty = DependencyProperty.RegisterAttached("RequestBringIntoView", typeof(bool), typeof(RequestBringIntoViewBehavior),
            new FrameworkPropertyMetadata(true, RequestBringIntoViewFired));

        public static bool GetRequestBringIntoView(FrameworkElement obj)
        {
            return (bool)(obj.GetValue(RequestBringIntoViewProperty));
        }

        public static bool GetShow(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowProperty);
        }

        private static void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            if ((bool)((FrameworkElement)sender).GetValue(RequestBringIntoViewProperty) == false)
            {
                e.Handled = true;
            }
        }

        private static void OnShowPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
        {
            var frameworkElement = depObject as FrameworkElement;

            if (frameworkElement == null)
                return;

            bool auxValue;
            // NewValue is a boxed bool here, so ToString gives "True" or "False", which TryParse
            // reads back. Property callbacks run only when the value changes, so Show must go back
            // to false before another true brings the element into view again.
            if (bool.TryParse(args.NewValue.ToString(), out auxValue) && auxValue)
            {
                frameworkElement.BringIntoView();
            }
        }

        private static void RequestBringIntoViewFired(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = target as FrameworkElement;
            if (frameworkElement == null)
                return;

            var newValue = (bool)e.NewValue;
            var oldValue = (bool)e.OldValue;

            // A change from true to false subscribes and a change from false to true unsubscribes.
            // The value must change for this callback to run, so the handler is attached at most
            // once.
            if (newValue == false && oldValue)
            {
                frameworkElement.RequestBringIntoView += OnRequestBringIntoView;
            }
            else if (newValue && oldValue == false)
            {
                frameworkElement.RequestBringIntoView -= OnRequestBringIntoView;
            }
        }

        public static void SetRequestBringIntoView(FrameworkElement obj, bool value)
        {
            obj.SetValue(RequestBringIntoViewProperty, value);
        }

        public static void SetShow(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowProperty, value);
        }
    }
}
