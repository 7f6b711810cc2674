/*
 * Pushes HorizontalOffset and VerticalOffset attached values into a ScrollViewer's scroll
 * position, for instance from a binding. Only the change callbacks act, so scrolling happens when
 * a value changes, and the ScrollViewer's own scrolling never writes back into these properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Behaviors;

public class ScrollOffsetBehavior
{
    public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.RegisterAttached(
        "HorizontalOffset", typeof(double), typeof(ScrollOffsetBehavior), new PropertyMetadata(0.0, OnHorizontalOffsetPropertyChanged));
    public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.RegisterAttached(
        "VerticalOffset", typeof(double), typeof(ScrollOffsetBehavior), new PropertyMetadata(0.0, OnVerticalOffsetPropertyChanged));

    public static double GetHorizontalOffset(DependencyObject d)
    {
        return (double)d.GetValue(HorizontalOffsetProperty);
    }

    public static double GetVerticalOffset(DependencyObject d)
    {
        return (double)d.GetValue(VerticalOffsetProperty);
    }

    private static void OnHorizontalOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Values set on anything other than a ScrollViewer are stored but have no effect.
        if (d is not ScrollViewer scroll)
            return;

        var offset = GetHorizontalOffset(d);
        scroll.ScrollToHorizontalOffset(offset);
    }

    private static void OnVerticalOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The same rule applies vertically: only a ScrollViewer host is scrolled.
        if (d is not ScrollViewer scroll)
            return;

        var offset = GetVerticalOffset(d);
        scroll.ScrollToVerticalOffset(offset);
    }

    public static void SetHorizontalOffset(DependencyObject d, double value)
    {
        d.SetValue(HorizontalOffsetProperty, value);
    }

    public static void SetVerticalOffset(DependencyObject d, double value)
    {
        d.SetValue(VerticalOffsetProperty, value);
    }
}
