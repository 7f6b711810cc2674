/*
 * Lets a content control placed directly on a Canvas be dragged with the left mouse button.
 * Pressing records the pointer position and captures the mouse, each move shifts Canvas.Left and
 * Canvas.Top by how far the pointer travelled, and releasing ends the drag. Items whose parent is
 * not a Canvas ignore the mouse.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Windows.Controls.GroupSortGridView.DesignerControls
{
    /// <summary>
    /// A group placed on the <see cref="DesignerCanvas"/>; the user moves it with the left mouse button (moving it
    /// out of the canvas band removes the group).
    /// </summary>
    public class DesignerItem : ContentControl
    {
        private Point? _lastPosition;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (Parent is not Canvas canvas)
            {
                return;
            }

            _lastPosition = e.GetPosition(canvas);
            // Capturing the mouse keeps move events arriving even when the pointer leaves the item
            // faster than the item follows.
            CaptureMouse();
            // Marking the press handled stops it from bubbling to the parent elements.
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_lastPosition == null || Parent is not Canvas canvas)
            {
                return;
            }

            var position = e.GetPosition(canvas);
            var left = Canvas.GetLeft(this);
            var top = Canvas.GetTop(this);
            // An unset Canvas.Left or Canvas.Top is NaN and is treated as 0. Example: with Left at
            // 10 and the pointer moving from x 40 to 55, Left becomes 25. Storing the new position
            // makes the next move relative to this one.
            Canvas.SetLeft(this, (double.IsNaN(left) ? 0 : left) + position.X - _lastPosition.Value.X);
            Canvas.SetTop(this, (double.IsNaN(top) ? 0 : top) + position.Y - _lastPosition.Value.Y);
            _lastPosition = position;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            _lastPosition = null;
            ReleaseMouseCapture();
        }
    }
}
