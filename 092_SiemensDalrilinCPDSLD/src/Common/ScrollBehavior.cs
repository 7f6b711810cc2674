/*
 * Stops the element's inner controls from consuming the mouse wheel. The tunnelling preview event
 * is marked handled, and a new bubbling MouseWheel event with the same device, timestamp and delta
 * is raised from the element itself, so only it and its ancestors, such as an outer scroll viewer,
 * receive the wheel.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Siemens.Dalrilin.CPD.SLD.Common;

internal class ScrollBehavior : Behavior<UIElement>
{
    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;
    }

    private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        e.Handled = true;
        var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
        {
            RoutedEvent = UIElement.MouseWheelEvent
        };

        AssociatedObject.RaiseEvent(eventArg);
    }
}
