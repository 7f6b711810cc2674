/*
 * Turns a left-button drag over a UIElement into execution of the ICommand attached through
 * PreviewDragCommand. Setting the property hooks three mouse handlers. Button down records the
 * press position relative to the element and tries to capture the mouse. Each move with the button
 * held runs the command with a list of sender, event args and that press point. Button up resets
 * the point and releases capture. The point and captured element are static, so all elements share
 * one drag state.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.SLD.Common;

internal static class DragBehavior
{
    public static readonly DependencyProperty PreviewDragCommandProperty =
        DependencyProperty.RegisterAttached("PreviewDragCommand", typeof(ICommand), typeof(DragBehavior),
            new PropertyMetadata(PreviewDragCommandPropertyChangedCallBack));

    private static Point m_Point;

    private static UIElement m_CapturedUiElement;

    public static void SetPreviewDragCommand(this UIElement inUiElement, ICommand inCommand)
    {
        inUiElement?.SetValue(PreviewDragCommandProperty, inCommand);
    }

    private static ICommand GetPreviewDragCommand(UIElement inUiElement)
    {
        return (ICommand)inUiElement.GetValue(PreviewDragCommandProperty);
    }

    /// <summary>
    /// Runs on every change of the property, and each run subscribes another set of the three
    /// handlers to the element.
    /// </summary>
    private static void PreviewDragCommandPropertyChangedCallBack(DependencyObject inDependencyObject,
        DependencyPropertyChangedEventArgs inEventArgs)
    {
        if (inDependencyObject is not UIElement uiElement)
        {
            return;
        }

        uiElement.MouseMove += (sender, args) =>
        {
            if (args.LeftButton == MouseButtonState.Pressed)
            {
                // A move that starts inside a text box or its inner text view is left unhandled,
                // and the command does not run.
                if (args.OriginalSource is System.Windows.Controls.TextBox ||
                    args.OriginalSource.ToString() == "System.Windows.Controls.TextBoxView")
                {
                    return;
                }

                // While any element holds mouse capture, only the element recorded on button down
                // may raise the command.
                if (Mouse.Captured != null && m_CapturedUiElement != uiElement)
                {
                    return;
                }

                GetPreviewDragCommand(uiElement).Execute(new List<object> { sender, args, m_Point });

                args.Handled = true;
            }
        };

        uiElement.MouseLeftButtonDown += (sender, args) =>
        {
            Mouse.SetCursor(Cursors.Arrow);
            m_Point = Mouse.GetPosition(uiElement);
            // Capture can fail, and the record is then null. Moves on this element are still
            // handled as long as no other element holds capture.
            m_CapturedUiElement = uiElement.CaptureMouse() ? uiElement : null;
        };

        uiElement.MouseLeftButtonUp += (sender, args) =>
        {
            m_Point = new Point(0, 0);
            uiElement.ReleaseMouseCapture();
            // The shared record is cleared only if this element owns it.
            if (m_CapturedUiElement == uiElement)
            {
                m_CapturedUiElement = null;
            }
        };
    }
}
