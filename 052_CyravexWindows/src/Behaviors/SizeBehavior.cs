/*
 * Publishes an element's rendered size through the RenderSize attached property, refreshed on
 * every SizeChanged. Giving the property a non-null value, for example through a two-way binding,
 * subscribes to Loaded. On load the element starts listening to size changes and reports its
 * current size once.
 */
using System;
using System.Windows;

namespace Cyravex.Windows.Behaviors;

public class SizeBehavior
{
    public static readonly DependencyProperty RenderSizeProperty = DependencyProperty.RegisterAttached(
        "RenderSize", typeof(Tuple<double, double>), typeof(SizeBehavior), new PropertyMetadata(null, OnRenderSizeFired));

    public static Tuple<double, double> GetRenderSize(DependencyObject obj)
    {
        return (Tuple<double, double>)obj.GetValue(RenderSizeProperty);
    }

    private static void OnFrameworkElementSizeChanged(object sender, SizeChangedEventArgs args)
    {
        if (sender is not FrameworkElement element)
            return;

        // Item1 holds the height and Item2 the width, e.g. an element 300 wide and 200 high yields
        // (200, 300). Writing this non-null value is a non-null-to-non-null change, so the Loaded
        // subscription is left alone.
        SetRenderSize(element, new Tuple<double, double>(element.RenderSize.Height, element.RenderSize.Width));
    }

    private static void OnRenderSizeFired(DependencyObject dObject, DependencyPropertyChangedEventArgs args)
    {
        if (dObject is not FrameworkElement element)
            return;

        var newValue = args.NewValue;
        var oldValue = args.OldValue;

        if (null != newValue && null == oldValue)
            element.Loaded += RegistEvents;
        else if (null == newValue && null != oldValue)
            element.Loaded -= RegistEvents;
    }

    private static void RegistEvents(object sender, EventArgs args)
    {
        var element = sender as FrameworkElement;
        element!.SizeChanged += OnFrameworkElementSizeChanged;
        // Reports the size at load right away; the handler never reads its arguments, so null is
        // passed.
        OnFrameworkElementSizeChanged(element, null);
    }

    public static void SetRenderSize(DependencyObject obj, Tuple<double, double>? value)
    {
        obj.SetValue(RenderSizeProperty, value);
    }
}
