/*
 * Lets an element opt out of being scrolled into view: setting EnableBringIntoView to false marks
 * each RequestBringIntoView raised from it as handled, so enclosing ScrollViewers do not jump to
 * it. Setting the property back to true detaches that handler, and with the default of true no
 * handler is attached at all.
 */
using System.Windows;

namespace Desktop.Common.UI.AttachedBehaviors
{
    public static class ScrollingBehavior
    {
        public static readonly DependencyProperty EnableBringIntoViewProperty =
            DependencyProperty.RegisterAttached("EnableBringIntoView", typeof(bool), typeof(ScrollingBehavior),
                new UIPropertyMetadata(true, OnEnableBringIntoViewChanged));

        public static bool GetEnableBringIntoView(DependencyObject depObj)
        {
            return (bool)depObj?.GetValue(EnableBringIntoViewProperty);
        }

        public static void SetEnableBringIntoView(DependencyObject depObj, bool value)
        {
            depObj?.SetValue(EnableBringIntoViewProperty, value);
        }

        private static void OnEnableBringIntoViewChanged(DependencyObject depObj,
            DependencyPropertyChangedEventArgs e)
        {
            if (depObj is not FrameworkElement element)
            {
                return;
            }

            if (e.NewValue is not bool)
            {
                return;
            }

            // Despite its name, true here means bring-into-view is enabled, so the suppressing
            // handler is removed.
            var removeHandler = (bool)e.NewValue;

            if (!removeHandler)
            {
                element.RequestBringIntoView += OnRequestBringIntoView;
            }
            else
            {
                element.RequestBringIntoView -= OnRequestBringIntoView;
            }
        }

        private static void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }
    }
}
