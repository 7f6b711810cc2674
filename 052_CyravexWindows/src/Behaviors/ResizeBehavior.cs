/*
 * Refreshes layout once an element loads, when the attached ResizeAfterLoaded is true. The Loaded
 * handler forces a layout pass and, for a DataGrid, refreshes its item view.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Behaviors
{
    public class ResizeBehavior
    {
        public static readonly DependencyProperty ResizeAfterLoadedProperty =
            DependencyProperty.RegisterAttached("ResizeAfterLoaded", typeof(bool), typeof(ResizeBehavior), new PropertyMetadata(OnResizeFired));

        public static bool GetResizeAfterLoaded(DependencyObject obj)
        {
            return (bool)obj.GetValue(ResizeAfterLoadedProperty);
        }

        private static void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null)
                return;

            // UpdateLayout runs measure and arrange synchronously, before Items.Refresh re-reads
            // the grid's collection view.
            element.UpdateLayout();
            
            if (sender is DataGrid)
                ((DataGrid)sender).Items.Refresh();
        }

        private static void OnResizeFired(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            var element = (FrameworkElement)dependencyObject;
            if (element == null)
                return;

            // The property has no explicit default, so it starts at false. A change from false to
            // true subscribes and a change from true to false unsubscribes. The callback fires
            // only on a change, so the handler is attached at most once per element.
            if (eventArgs.NewValue != null &&
                eventArgs.OldValue != null && (bool)eventArgs.OldValue == false)
            {
                element.Loaded += OnElementLoaded;
            }
            else if (eventArgs.NewValue != null &&
                     (bool)eventArgs.NewValue == false &&
                     eventArgs.OldValue != null)
            {
                element.Loaded -= OnElementLoaded;
            }
        }

        public static void SetResizeAfterLoaded(DependencyObject obj, bool value)
        {
            obj.SetValue(ResizeAfterLoadedProperty, value);
        }
    }
}
