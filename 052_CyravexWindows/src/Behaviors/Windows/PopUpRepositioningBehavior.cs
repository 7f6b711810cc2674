/*
 * Keeps open popups attached to a window when the window is moved. Turning the attached property
 * on subscribes the window's LocationChanged and Closed events. On each move, the HorizontalOffset
 * of every open Popup under the window is changed and then restored. Closing the window
 * unsubscribes both handlers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Cyravex.Windows.Behaviors.Windows;

public class PopUpRepositioningBehavior
{
    public static readonly DependencyProperty PopupRepositioningProperty =
        DependencyProperty.RegisterAttached("PopupReposition", typeof(bool), typeof(RepostioningBehavior),
            new PropertyMetadata(false, OnPopupRepositionChanged));

    public static bool GetPopupRepositioning(DependencyObject obj)
    {
        return (bool)obj.GetValue(PopupRepositioningProperty);
    }

    private static void OnLocationChanged(object sender, EventArgs e)
    {
        if (sender is not Window window)
        {
            return;
        }

        var popups = DependencyObjectHelper.FindChildren<Popup>(window);

        if (!popups.Any())
        {
            return;
        }

        foreach (var popup in popups)
        {
            if (popup.IsOpen)
            {
                // A popup only recomputes its screen position when an offset property changes, so
                // the offset is moved by one and set back. An offset of 10 goes 10, 11, 10, which
                // leaves the value unchanged but places the popup against the window's new
                // location.
                var controlPosition = popup.HorizontalOffset;
                popup.HorizontalOffset += 1;
                popup.HorizontalOffset = controlPosition;
            }
        }
    }

    private static void OnPopupRepositionChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
    {
        if (target is not Window window)
        {
            return;
        }

        if (!(bool)args.NewValue)
        {
            return;
        }

        window.LocationChanged += OnLocationChanged;
        window.Closed += OnWindowClosed;
    }

    private static void OnWindowClosed(object sender, EventArgs e)
    {
        if (sender is not Window window)
        {
            return;
        }

        window.LocationChanged -= OnLocationChanged;
        window.Closed -= OnWindowClosed;
    }

    public static void SetPopupRepositioning(DependencyObject obj, bool value)
    {
        obj.SetValue(PopupRepositioningProperty, value);
    }
}
