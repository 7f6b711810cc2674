/*
 * Converts an svg path into a WPF Path. Initialization parses the d attribute into a Geometry, the
 * shape base reads paint and stroke settings, and creation copies them onto the Path.
 */
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal class SvgPath : SvgShape<Path>
{
    public SvgPath(XElement svgPart)
        : base(svgPart)
    {
    }

    public Geometry? Data { get; private set; }

    protected Geometry? GetGeometry(string key, Geometry? fallback)
    {
        var value = GetValue(key);

        try
        {
            if(string.IsNullOrEmpty(value))
            {
                return fallback;
            }

            // GeometryConverter reads WPF path markup, whose command letters and coordinate syntax
            // match svg path data. Unparseable data is rethrown as SvgIconException.
            return new GeometryConverter().ConvertFromString(value) as Geometry;
        }
        catch (Exception exception)
        {
            throw new SvgIconException($"Could not convert value '{value}' to {nameof(Geometry)}. Look at inner exception.", exception);
        }
    }

    protected override Path InternalCreateDependencyObject()
    {
        return new Path
        {
            Data = Data,
            Fill = Fill,
            Stroke = Stroke,
            StrokeMiterLimit = StrokeMiterLimit,
            StrokeLineJoin = StrokeLineJoin,
            StrokeStartLineCap = StrokeLineCap,
            StrokeEndLineCap = StrokeLineCap,
            Opacity = Opacity,
            StrokeThickness = StrokeWidth
        };
    }

    protected override void InternalInitialize()
    {
        // A missing d yields null Data, which the renderer uses to skip the element and return
        // null.
        Data = GetGeometry("d", null);

        base.InternalInitialize();
    }
}
