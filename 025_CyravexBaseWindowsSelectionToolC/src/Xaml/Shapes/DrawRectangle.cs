/*
 * Draws an axis-aligned rectangle at CanvasLeft and CanvasTop with Width and Height, filled with
 * Background and outlined by a LineColor and LineThickness pen.
 */
using System.Windows;
using System.Windows.Media;

// ReSharper disable once CheckNamespace

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes;

internal class DrawRectangle : IDrawObject
{
    public Brush Background { get; set; }

    public double CanvasLeft { get; set; }

    public double CanvasTop { get; set; }

    /// <summary>
    /// This is virtual so DrawActionRectangle can draw the rectangle and then add its area
    /// bookkeeping.
    /// </summary>
    public virtual void Draw(DrawingContext drawingContext)
    {
        drawingContext.DrawRectangle(Background, new Pen(LineColor, LineThickness), new Rect(CanvasLeft, CanvasTop, Width, Height));
    }

    public double Height { get; set; }

    public Brush LineColor { get; set; }

    public double LineThickness { get; set; }

    public double Width { get; set; }
}
