/*
 * Reads an svg gradient stop into a WPF GradientStop, reusing the shape brush parser for the stop
 * color.
 */
using System.Windows.Media;
using System.Xml.Linq;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal class SvgGradientStop : SvgShape<GradientStop>
{
    public SvgGradientStop(XElement svgPart)
        : base(svgPart)
    {
    }

    public Color Color { get; private set; }

    public double Offset { get; private set; }

    /// <summary>
    /// Parses the value as a brush, so named and hex colors, 'none' and color inversion all apply.
    /// A non-solid result, such as a url reference, falls back to the given color.
    /// </summary>
    private Color GetColor(string key, Color fallback)
    {
        var value = GetBrush(key, new SolidColorBrush(fallback));

        return value is SolidColorBrush solidColorBrush ? solidColorBrush.Color : fallback;
    }

    protected override GradientStop InternalCreateDependencyObject()
    {
        return new GradientStop(Color, Offset);
    }

    protected override void InternalInitialize()
    {
        Color = GetColor("stop-color", Colors.Transparent);
        Offset = GetDouble("offset", 0);

        base.InternalInitialize();
    }
}
