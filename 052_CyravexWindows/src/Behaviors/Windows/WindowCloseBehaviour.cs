/*
 * Closes a window when an attached Close property becomes true. The property can be set on the
 * window itself or on any element inside it, which is resolved through Window.GetWindow.
 */
using System.Windows;

namespace Cyravex.Windows.Behaviors.Windows;

public static class WindowCloseBehaviour
{
    private static Window GetWindow(DependencyObject sender)
    {
        Window window = null;

        if (sender is Window)
            window = (Window)sender;

        return window ?? Window.GetWindow(sender);
    }

    private static void OnClose(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        // The callback runs only on a change, so a value that stays true closes nothing more until
        // it is reset to false and set again.
        if (e.NewValue is bool
            && ((bool)e.NewValue))
        {
            var window = GetWindow(sender);
            window?.Close();
        }
    }

    public static readonly DependencyProperty CloseProperty =
        DependencyProperty.RegisterAttached(
            "Close", 
            typeof(bool),
            typeof(WindowCloseBehaviour),
            new UIPropertyMetadata(false, OnClose));

    public static void SetClose(DependencyObject target, bool value)
    {
        target.SetValue(CloseProperty, value);
    }
}
