/*
 * Lets an element pass mouse-wheel scrolling on to its container when the attached
 * DeferScrollToParent flag is true. When the flag is set on a FrameworkElement, the element's
 * PreviewMouseWheel is intercepted and marked handled, so the element itself does not react to the
 * wheel. A fresh MouseWheel event with the same device, timestamp and delta is then raised on the
 * element's logical parent. From there it bubbles upward, so an enclosing scroll viewer can scroll
 * instead.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.Common.Ui.Behaviors;

/// <summary>
/// Just some attached behavior that can be used in WPF where there's no code behind at hand (e.g. ControlTemplate)
/// and where you have no control over the place where the element will be used (needed for reusable templates).
/// </summary>
public static class ScrollHelpers
{
    #region Properties
    public static readonly DependencyProperty DeferScrollToParentProperty = 
        DependencyProperty.RegisterAttached
        (
            "DeferScrollToParent", 
            typeof(bool), 
            typeof(ScrollHelpers),
            new PropertyMetadata(false, OnDeferScrollToParentChanged)
        );
    #endregion


    #region Getter & Setter Methods
    public static bool GetDeferScrollToParent(DependencyObject obj)
    {
        // A null element reads as false instead of throwing.
        return (bool)(obj?.GetValue(DeferScrollToParentProperty) ?? false);
    }

    public static void SetDeferScrollToParent(DependencyObject obj, bool value)
    {
        obj?.SetValue(DeferScrollToParentProperty, value);
    }
    #endregion

    #region Event Helper Methods

    private static void OnDeferScrollToParentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        // Non-FrameworkElement targets accept the flag but get no handler.
        if (sender is not FrameworkElement element)
        {
            return;
        }

        if ((bool)args.NewValue)
        {
            WeakEventManager<FrameworkElement, MouseWheelEventArgs>.AddHandler(element, nameof(FrameworkElement.PreviewMouseWheel), OnDeferScrollToParentPreviewMouseWheel);
        }
        else
        {
            WeakEventManager<FrameworkElement, MouseWheelEventArgs>.RemoveHandler(element, nameof(FrameworkElement.PreviewMouseWheel), OnDeferScrollToParentPreviewMouseWheel);
        }
    }

    private static void OnDeferScrollToParentPreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // Wheel events that another handler has already handled are left alone.
        if (sender is FrameworkElement element && !e.Handled)
        {
            // Marking the original handled stops the element from scrolling. A new args object is
            // therefore needed, because the original one cannot travel onward.
            e.Handled = true;

            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = UIElement.MouseWheelEvent,
                Source = sender
            };

            (element.Parent as UIElement)?.RaiseEvent(eventArg);
        }
    }

    #endregion
}
