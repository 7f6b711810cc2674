/*
 * Converts an svg circle into a WPF Ellipse. It reads center and radius during initialization,
 * then places the result through its margin.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal class SvgEllipse : SvgShape<Ellipse>
{
    public SvgEllipse(XElement svgPart)
        : base(svgPart)
    {
    }

    public double CenterX { get; private set; }

    public double CenterY { get; private set; }

    public double Radius { get; private set; }

    protected override Ellipse InternalCreateDependencyObject()
    {
        // The diameter is twice the radius, and the margin moves the top-left corner to the center
        // minus the radius. For example, cx=10, cy=20, r=5 gives a 10 by 10 ellipse at left 5, top
        // 15.
        var returnValue = new Ellipse
        {
            Fill = Fill,
            Stroke = Stroke,
            // An Ellipse insets its fill by any stroke width, even a transparent one, so an
            // element without stroke keeps width 0 and its full fill.
            StrokeThickness = Stroke == Brushes.Transparent ? 0 : StrokeWidth,
            Height = Radius * 2,
            Width = Radius * 2,
            Opacity = Opacity,
            Margin = new Thickness
            {
                Left = CenterX - Radius,
                Top = CenterY - Radius
            }
        };

        return returnValue;
    }

    protected override void InternalInitialize()
    {
        CenterX = GetDouble("cx", 0);
        CenterY = GetDouble("cy", 0);
        // A missing cx, cy or r defaults to 0, so an element without r yields a zero-sized
        // ellipse.
        Radius = GetDouble("r", 0);

        base.InternalInitialize();
    }
}
