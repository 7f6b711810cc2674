/*
 * Draws one ellipse centred on CenterPoint with the two radii, filled with Background and outlined
 * by a pen built from LineColor and LineThickness on each Draw call.
 */
using System.Windows;
using System.Windows.Media;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes;

internal class DrawEllipse : IDrawObject
{
    public Brush Background { get; set; }

    public Point CenterPoint { get; set; }

    public void Draw(DrawingContext drawingContext)
    {
        drawingContext.DrawEllipse(Background, new Pen(LineColor, LineThickness), CenterPoint, RadiusWidth, RadiusHeight);
    }

    public Brush LineColor { get; set; }

    public double LineThickness { get; set; }

    public double RadiusHeight { get; set; }

    public double RadiusWidth { get; set; }
}
