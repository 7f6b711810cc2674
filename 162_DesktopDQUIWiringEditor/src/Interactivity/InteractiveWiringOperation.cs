/*
 * Holds the visual state of one wiring attempt: the highlight on the source port and a line from
 * its centre to the cursor. Initialize and Deinitialize belong together, because they add and
 * remove the line on the canvas and set and reset the port status.
 */
using Desktop.DQ.UI.WiringEditor.Connections;
using Desktop.DQ.UI.WiringEditor.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Desktop.DQ.UI.WiringEditor.Interactivity;

internal sealed class InteractiveWiringOperation
{
    private readonly Canvas _canvas;
    private readonly Line _indicatorLine;
    
    public UIEndpoint Source { get; }

    public InteractiveWiringOperation(UIEndpoint source, Canvas canvas)
    {
        Source = source;
        // The line starts with zero length at the port centre. Because it is hidden from hit
        // testing, it never becomes the mouse target in place of the port beneath it.
        _indicatorLine = new()
        {
            X1 = source.Port.Center.X,
            Y1 = source.Port.Center.Y,
            X2 = source.Port.Center.X,
            Y2 = source.Port.Center.Y,
            IsHitTestVisible = false,
            Stroke = Constants.InteractiveWiringIndicatorLineColor,
            StrokeThickness = 2
        };
        _canvas = canvas;
    }

    public void Initialize()
    {
        Source.Port.SetInteractivityStatus(PortInteractivityStatus.Selected);
        _canvas.Children.Add(_indicatorLine);
    }

    public void Deinitialize()
    {
        Source.Port.SetInteractivityStatus(PortInteractivityStatus.Default);
        _canvas.Children.Remove(_indicatorLine);
    }

    public void UpdateIndicatorLine(Point target)
    {
        _indicatorLine.X2 = target.X;
        _indicatorLine.Y2 = target.Y;
    }
}
