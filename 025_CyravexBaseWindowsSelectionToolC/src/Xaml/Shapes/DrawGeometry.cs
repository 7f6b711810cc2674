/*
 * Draws a Geometry filled with Background, optionally shifted by TranslateTransform while it is
 * drawn.
 */
using System.Windows.Media;

// ReSharper disable once CheckNamespace

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes;

internal class DrawGeometry : IDrawObject
{
    public Brush Background { get; set; }

    public void Draw(DrawingContext drawingContext)
    {
        if (TranslateTransform != null)
        {
            drawingContext.PushTransform(TranslateTransform);
        }

        // GeometryPen, when set, replaces the pen that would otherwise be built from LineColor and
        // LineThickness.
        drawingContext.DrawGeometry(Background, GeometryPen ?? new Pen(LineColor, LineThickness), Geometry);

        if (TranslateTransform != null)
        {
            // The same null check guards the push and this Pop, which keeps the context's
            // transform stack balanced for later drawing.
            drawingContext.Pop();
        }
    }

    public Geometry Geometry { get; set; }

    public Pen GeometryPen { get; set; }

    public Brush LineColor { get; set; }

    public double LineThickness { get; set; }

    public TranslateTransform TranslateTransform { get; set; }
}
