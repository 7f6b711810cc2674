/*
 * Converts an svg rect into a WPF Rectangle, reading size and position during initialization.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal class SvgRectangle : SvgShape<Rectangle>
{
    public SvgRectangle(XElement svgPart)
        : base(svgPart)
    {
    }

    public double Height { get; private set; }

    public double Width { get; private set; }

    public double X { get; private set; }

    public double Y { get; private set; }

    /// <summary>
    /// Position is applied as a margin, not as Canvas.Left or Top. For example, x=4, y=6 shifts the
    /// rectangle left 4 and down 6 from wherever its parent arranges it.
    /// </summary>
    protected override Rectangle InternalCreateDependencyObject()
    {
        var returnValue = new Rectangle
        {
            Fill = Fill,
            Stroke = Stroke,
            // A Rectangle insets its fill by any stroke width, even a transparent one, so an
            // element without stroke keeps width 0 and its full fill.
            StrokeThickness = Stroke == Brushes.Transparent ? 0 : StrokeWidth,
            Height = Height,
            Width = Width,
            Opacity = Opacity,
            Margin = new Thickness
            {
                Left = X,
                Top = Y
            }
        };

        return returnValue;
    }

    protected override void InternalInitialize()
    {
        // A missing width or height becomes 0 here, unlike the NaN auto size in SvgElement, so a
        // rect without them is zero-sized.
        Height = GetDouble("height", 0);
        Width = GetDouble("width", 0);
        X = GetDouble("x", 0);
        Y = GetDouble("y", 0);

        base.InternalInitialize();
    }
}
