/*
 * Lets the right mouse button pan a ScrollViewer. Setting the attached HandleDrag to true hooks
 * preview mouse down, move and up plus MouseLeave on that viewer, and false unhooks them. Drag
 * start and last points are stored as attached values on the viewer itself, and a default Point
 * (0,0) means no drag is in progress. Movement counts as a drag only once the pointer is more than
 * Tolerance (default 10) from the start point on either axis. Each move then shifts the scroll
 * offsets by the pointer delta, inverted when ReverseAxis is true. Releasing the button or leaving
 * the viewer resets both points.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Siemens.Dalrilin.CPD.SLD.Common;

internal class MouseDragBehavior : Behavior<FrameworkElement>
{
    public static readonly DependencyProperty DragStartPointProperty = DependencyProperty.RegisterAttached("DragStartPoint", typeof(Point), typeof(MouseZoomBehavior), new FrameworkPropertyMetadata(new Point()));

    public static readonly DependencyProperty DragLastPointProperty = DependencyProperty.RegisterAttached("DragLastPoint", typeof(Point), typeof(MouseZoomBehavior), new FrameworkPropertyMetadata(new Point()));

    public static readonly DependencyProperty HandleDragProperty = DependencyProperty.RegisterAttached("HandleDrag", typeof(bool), typeof(MouseZoomBehavior), new FrameworkPropertyMetadata(false, OnHandleDragChanged));

    public static readonly DependencyProperty ToleranceProperty =
        DependencyProperty.Register("Tolerance", typeof(double), typeof(MouseZoomBehavior), new FrameworkPropertyMetadata(10d));

    public static readonly DependencyProperty ReverseAxisProperty = DependencyProperty.RegisterAttached("ReverseAxis", typeof(bool), typeof(MouseZoomBehavior), new FrameworkPropertyMetadata(false));

    public static double GetTolerance(DependencyObject d)
    {
        return (double)d?.GetValue(ToleranceProperty);
    }

    public static void SetTolerance(DependencyObject d, double value)
    {
        d?.SetValue(ToleranceProperty, value);
    }

    public static bool GetReverseAxis(DependencyObject d)
    {
        return (bool)d?.GetValue(ReverseAxisProperty);
    }

    public static void SetReverseAxis(DependencyObject d, bool value)
    {
        d?.SetValue(ReverseAxisProperty, value);
    }

    public static Point GetDragStartPoint(DependencyObject d)
    {
        return (Point)d?.GetValue(DragStartPointProperty);
    }

    public static void SetDragStartPoint(DependencyObject d, Point value)
    {
        d?.SetValue(DragStartPointProperty, value);
    }

    public static Point GetDragLastPoint(DependencyObject d)
    {
        return (Point)d?.GetValue(DragLastPointProperty);
    }

    public static void SetDragLastPoint(DependencyObject d, Point value)
    {
        d?.SetValue(DragLastPointProperty, value);
    }

    public static bool GetHandleDrag(DependencyObject d)
    {
        return (bool)d?.GetValue(HandleDragProperty);
    }

    public static void SetHandleDrag(DependencyObject d, bool value)
    {
        d?.SetValue(HandleDragProperty, value);
    }

    private static void OnHandleDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The target is expected to be a ScrollViewer, because the handlers below cast the sender
        // directly.
        var scrollViewer = d as ScrollViewer;

        if ((bool)e.NewValue)
        {
            scrollViewer.PreviewMouseDown += OnPreviewMouseDownEvent;
            scrollViewer.PreviewMouseMove += OnPreviewMouseMoveEvent;
            scrollViewer.PreviewMouseUp += OnPreviewMouseUpEvent;
            scrollViewer.MouseLeave += OnMouseLeaveEvent;
        }
        else
        {
            scrollViewer.PreviewMouseDown -= OnPreviewMouseDownEvent;
            scrollViewer.PreviewMouseMove -= OnPreviewMouseMoveEvent;
            scrollViewer.PreviewMouseUp -= OnPreviewMouseUpEvent;
            scrollViewer.MouseLeave -= OnMouseLeaveEvent;
        }
    }

    /// <summary>
    /// Dragging means the live pointer is more than Tolerance from the start point on X or on Y.
    /// Example: start (100,100), tolerance 10, pointer (105,112): the Y difference of 12 exceeds
    /// 10, so this is a drag.
    /// </summary>
    private static bool IsDragging(ScrollViewer scrollViewer)
    {
        var position = Mouse.GetPosition(scrollViewer);
        return Math.Abs(GetDragStartPoint(scrollViewer).X - position.X) > GetTolerance(scrollViewer) || Math.Abs(GetDragStartPoint(scrollViewer).Y - position.Y) > GetTolerance(scrollViewer);
    }

    /// <summary>
    /// Ignores presses without the right button. It captures the mouse, records start and last
    /// points if no drag is stored, and then keeps capture and handles the event only when already
    /// beyond tolerance. Otherwise it releases capture and the press continues to other handlers.
    /// </summary>
    private static void OnPreviewMouseDownEvent(object sender, MouseButtonEventArgs e)
    {
        if (e.RightButton != MouseButtonState.Pressed)
        {
            return;
        }

        var scrollViewer = (ScrollViewer)sender;
        var position = e.GetPosition(scrollViewer);
        scrollViewer.CaptureMouse();

        // Because (0,0) is the "no drag" marker, a press exactly at the viewer's origin cannot be
        // told apart from having no recorded point.
        if (GetDragLastPoint(scrollViewer) == default)
        {
            SetDragStartPoint(scrollViewer, position);
            SetDragLastPoint(scrollViewer, position);
        }

        if (IsDragging(scrollViewer))
        {
            e.Handled = true;
        }
        else
        {
            scrollViewer.ReleaseMouseCapture();
        }
    }

    /// <summary>
    /// Only acts while the right button is held, and marks every such move as handled even when no
    /// drag point is recorded.
    /// </summary>
    private static void OnPreviewMouseMoveEvent(object sender, MouseEventArgs e)
    {
        if (e.RightButton != MouseButtonState.Pressed)
        {
            return;
        }

        var scrollViewer = (ScrollViewer)sender;

        // The last point is updated before the tolerance check, so each delta covers only the
        // latest move. Motion made inside the tolerance is never replayed once the drag threshold
        // is crossed.
        if (GetDragLastPoint(scrollViewer) != default)
        {
            var point = e.GetPosition(scrollViewer);
            var deltaX = point.X - GetDragLastPoint(scrollViewer).X;
            var deltaY = point.Y - GetDragLastPoint(scrollViewer).Y;
            SetDragLastPoint(scrollViewer, point);

            if (!IsDragging(scrollViewer))
            {
                return;
            }

            // Set the cursor
            Mouse.SetCursor(Cursors.ScrollAll);

            // Scroll the scrollviewer
            if (GetReverseAxis(scrollViewer))
            {
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - deltaX);
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - deltaY);
            }
            else
            {
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + deltaX);
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + deltaY);
            }
        }

        e.Handled = true;
    }

    /// <summary>
    /// Fires for any button. Only a real drag restores the arrow cursor, handles the release and
    /// drops capture. The stored points are reset in every case.
    /// </summary>
    private static void OnPreviewMouseUpEvent(object sender, MouseButtonEventArgs e)
    {
        var scrollViewer = (ScrollViewer)sender;

        if (GetDragLastPoint(scrollViewer) != default && IsDragging(scrollViewer))
        {
            Mouse.SetCursor(Cursors.Arrow);
            e.Handled = true;
            scrollViewer.ReleaseMouseCapture();
        }

        ResetScroll(scrollViewer);
    }

    /// <summary>
    /// Leaving the viewer ends any drag, so a later press starts with fresh points.
    /// </summary>
    private static void OnMouseLeaveEvent(object sender, MouseEventArgs e)
    {
        ResetScroll((ScrollViewer)sender);
    }

    private static void ResetScroll(ScrollViewer scrollViewer)
    {
        SetDragLastPoint(scrollViewer, default);
        SetDragStartPoint(scrollViewer, default);
    }
}
