/*
 * Scrolls an attached ScrollViewer to one of its edges whenever a named event of the host element
 * fires. Setting EventName subscribes RegistEvents to Loaded. On load, RegistEvents looks the
 * event up by reflection, binds OnTargetEventFired to it, and records the element, event and
 * delegate in the shared list. UnregistEvents detaches every recorded handler for an element on
 * Unloaded. The ScrollViewer and EventName must therefore already be set when the element loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Collections.Generic;

namespace Cyravex.Windows.Behaviors;

public class ScrollDirectionByEventBehavior
{
    /// <summary>
    /// The ScrollViewer that is scrolled when the event fires; without it, RegistEvents registers
    /// nothing and OnTargetEventFired does nothing.
    /// </summary>
    public static readonly DependencyProperty ScrollViewerProperty = DependencyProperty.RegisterAttached(
        nameof(ScrollViewer), typeof(ScrollViewer), typeof(ScrollDirectionByEventBehavior), new PropertyMetadata(null));
    public static readonly DependencyProperty EventNameProperty = DependencyProperty.RegisterAttached(
        "EventName", typeof(string), typeof(ScrollDirectionByEventBehavior), new PropertyMetadata(OnEventNamePropertyChanged));
    /// <summary>
    /// Defaults to Top, so an element with no Direction set scrolls to the top.
    /// </summary>
    public static readonly DependencyProperty DirectionProperty = DependencyProperty.RegisterAttached(
        "Direction", typeof(ScrollDirection), typeof(ScrollDirectionByEventBehavior), new PropertyMetadata(ScrollDirection.Top));

    /// <summary>
    /// Records each element, event and handler wired up by RegistEvents; entries are added on load
    /// and removed when the element unloads.
    /// </summary>
    private static readonly IList<Tuple<FrameworkElement, EventInfo, Delegate>> ElementEventDelegate = new List<Tuple<FrameworkElement, EventInfo, Delegate>>();


    public static ScrollDirection GetDirection(DependencyObject obj)
    {
        return (ScrollDirection)obj.GetValue(DirectionProperty);
    }

    public static string GetEventName(DependencyObject obj)
    {
        return (string)obj.GetValue(EventNameProperty);
    }

    public static ScrollViewer GetScrollViewer(DependencyObject obj)
    {
        return (ScrollViewer)obj.GetValue(ScrollViewerProperty);
    }

    public static void SetDirection(DependencyObject obj, ScrollDirection value)
    {
        obj.SetValue(DirectionProperty, value);
    }

    public static void SetEventName(DependencyObject obj, string value)
    {
        obj.SetValue(EventNameProperty, value);
    }

    public static void SetScrollViewer(DependencyObject obj, ScrollViewer? value)
    {
        obj.SetValue(ScrollViewerProperty, value);
    }

    private static void OnEventNamePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
    {
        var element = dependencyObject as FrameworkElement;
        if (null == element)
            return;

        var newValue = args.NewValue;
        var oldValue = args.OldValue;

        // Only null/non-null transitions change the Loaded subscription. Switching from one event
        // name to another keeps the single handler, and the name is read again at the next load.
        if (null != newValue && null == oldValue)
            element.Loaded += RegistEvents;
        else if (null == newValue && null != oldValue)
            element.Loaded -= RegistEvents;
    }

    /// <summary>
    /// sender is the element the event was raised on; its own attached ScrollViewer and Direction
    /// decide what is scrolled and where.
    /// </summary>
    private static void OnTargetEventFired(object sender, EventArgs e)
    {
        var element = sender as FrameworkElement;
        if (null == element)
            return;

        var scrollViewer = GetScrollViewer(element);
        if (null == scrollViewer)
            return;

        var direction = GetDirection(element);
        switch (direction)
        {
        case ScrollDirection.Top:
            scrollViewer.ScrollToTop();
            break;
        case ScrollDirection.Left:
            scrollViewer.ScrollToLeftEnd();
            break;
        case ScrollDirection.Bottom:
            scrollViewer.ScrollToBottom();
            break;
        case ScrollDirection.Right:
            scrollViewer.ScrollToRightEnd();
            break;
        // Reached only for a value cast from outside the four named members, e.g.
        // (ScrollDirection)7.
        default:
            throw new Exception($"Unknown value of direction. (Value: {direction})");
        }
    }

    private static void RegistEvents(object sender, EventArgs args)
    {
        var element = sender as FrameworkElement;
        var scrollViewer = GetScrollViewer(element);
        if (null == scrollViewer)
            return;

        var targetEventName = GetEventName(element);
        if (string.IsNullOrEmpty(targetEventName))
            return;

        // GetEvents without binding flags returns the public events of the runtime type, including
        // inherited ones such as Loaded.
        var eventInfos = element.GetType().GetEvents();
        if (!eventInfos.Any())
            return;

        var targetEventInfo = eventInfos.FirstOrDefault(info => info.Name == targetEventName);
        if (null == targetEventInfo)
            return;

        // Looks up the private static handler so that it can be bound to an event of whatever
        // handler type the target event uses.
        var method = typeof(ScrollDirectionByEventBehavior).GetMethod(nameof(OnTargetEventFired), BindingFlags.Static | BindingFlags.NonPublic);
        if (null == method)
            return;

        try
        {
            // Binding succeeds when the event's handler type takes (object, some EventArgs type):
            // a RoutedEventHandler fits because RoutedEventArgs derives from EventArgs. An
            // incompatible signature throws, lands in the catch, and leaves nothing registered or
            // recorded.
            var targetEventInfoDelegate = Delegate.CreateDelegate(targetEventInfo.EventHandlerType!, null, method);
        
            targetEventInfo.AddEventHandler(element, targetEventInfoDelegate);
            
            ElementEventDelegate.Add(new Tuple<FrameworkElement, EventInfo, Delegate>(element, targetEventInfo, targetEventInfoDelegate));

            // Removing before adding keeps exactly one Unloaded subscription however many times
            // the element loads.
            element.Unloaded -= UnregistEvents;
            element.Unloaded += UnregistEvents;
        }
        catch (Exception)
        {
            // ignore
        }
    }

    private static void UnregistEvents(object sender, RoutedEventArgs args)
    {
        var element = sender as FrameworkElement;
        if (null == element)
            return;

        element.Unloaded -= UnregistEvents;
        // ToList copies the matches first, because entries are removed from the list inside the
        // loop.
        foreach (var entry in ElementEventDelegate.Where(t => t.Item1 == element).ToList())
        {
            entry.Item2.RemoveEventHandler(element, entry.Item3);
            ElementEventDelegate.Remove(entry);
        }
    }

    public enum ScrollDirection
    {
        Top,
        Left,
        Bottom,
        Right
    }
}
