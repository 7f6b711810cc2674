/*
 * Re-centers a window on the work area every time its size changes while the attached RePosition
 * property is true. Setting the property to false or closing the window removes both handlers.
 */
using System;
using System.Windows;

namespace Cyravex.Windows.Behaviors.Windows;

public class RepostioningBehavior
{
    public static readonly DependencyProperty RePositionProperty =
        DependencyProperty.RegisterAttached("RePosition", typeof(bool), typeof(RepostioningBehavior),
            new PropertyMetadata(false, OnRePositionChanged));

    public static bool GetRePosition(DependencyObject obj)
    {
        return (bool)obj.GetValue(RePositionProperty);
    }

    private static void OnRePositionChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
    {
        if (target is not Window window)
        {
            return;
        }

        // The callback only runs when the value actually changes, so setting true twice does not
        // add the handlers twice.
        if (!(bool)args.NewValue)
        {
            window.SizeChanged -= OnWindowSizeChanged;
            window.Closed -= OWindowClosed;
            return;
        }

        window.SizeChanged += OnWindowSizeChanged;
        window.Closed += OWindowClosed;
    }

    private static void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (sender is not Window window)
        {
            return;
        }

        window.WindowStartupLocation = WindowStartupLocation.Manual;
        // Centering uses the primary display's work area and the window's rendered size. A work
        // area 1080 high and a window 600 high give Top = (1080 - 600) / 2 = 240.
        window.Top = (SystemParameters.WorkArea.Height - window.ActualHeight) / 2;
        window.Left = (SystemParameters.WorkArea.Width - window.ActualWidth) / 2;
    }

    private static void OWindowClosed(object sender, EventArgs e)
    {
        if (sender is not Window window)
        {
            return;
        }

        window.SizeChanged -= OnWindowSizeChanged;
        window.Closed -= OWindowClosed;
    }

    public static void SetRePosition(DependencyObject obj, bool value)
    {
        obj.SetValue(RePositionProperty, value);
    }
}
