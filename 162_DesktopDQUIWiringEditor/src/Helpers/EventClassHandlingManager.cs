/*
 * Forwards mouse enter, mouse leave and preview mouse move events from every UIConnection, and
 * preview mouse move events from every PortControl, to static events. Listeners can then observe
 * all instances without subscribing to each one.
 */
using Desktop.DQ.UI.WiringEditor.Controls;
using System.Windows;
using System.Windows.Input;

namespace Desktop.DQ.UI.WiringEditor.Helpers;

public static class EventClassHandlingManager
{
    public static event MouseEventHandler? UIConnectionMouseEnter;
    public static event MouseEventHandler? UIConnectionMouseLeave;
    public static event MouseEventHandler? UIConnectionPreviewMouseMove;

    public static event MouseEventHandler? PortControlPreviewMouseMove;

    /// <summary>
    /// Runs once, on the first use of the class, such as subscribing to one of its events. The
    /// class handlers then stay registered for the life of the process.
    /// </summary>
    static EventClassHandlingManager()
    {
        EventManager.RegisterClassHandler(typeof(UIConnection), UIElement.MouseEnterEvent, new MouseEventHandler((s, e) => UIConnectionMouseEnter?.Invoke(s, e)));
        EventManager.RegisterClassHandler(typeof(UIConnection), UIElement.MouseLeaveEvent, new MouseEventHandler((s, e) => UIConnectionMouseLeave?.Invoke(s, e)));
        EventManager.RegisterClassHandler(typeof(UIConnection), UIElement.PreviewMouseMoveEvent, new MouseEventHandler((s, e) => UIConnectionPreviewMouseMove?.Invoke(s, e)));
        
        EventManager.RegisterClassHandler(typeof(PortControl), UIElement.PreviewMouseMoveEvent, new MouseEventHandler((s, e) => PortControlPreviewMouseMove?.Invoke(s, e)));
    }
}
