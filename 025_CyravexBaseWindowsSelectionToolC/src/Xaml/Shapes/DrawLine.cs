/*
 * Draws one straight segment from (X1, Y1) to (X2, Y2) with a pen made from LineColor and
 * LineThickness.
 */
using System.Windows;
using System.Windows.Media;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes;

internal class DrawLine : IDrawObject
{
    public void Draw(DrawingContext drawingContext)
    {
        // The pen is rebuilt on each call, so changes to the colour or thickness appear on the
        // next draw.
        drawingContext.DrawLine(new Pen(LineColor, LineThickness), new Point(X1, Y1), new Point(X2, Y2));
    }

    public Brush LineColor { get; set; }

    public double LineThickness { get; set; }

    public double Width { get; set; }

    public double X1 { get; set; }

    public double X2 { get; set; }

    public double Y1 { get; set; }

    public double Y2 { get; set; }
}
