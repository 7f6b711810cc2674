/*
 * Converts an svg polygon into a WPF Polygon, reading the fill rule and point list during
 * initialization on top of the shared shape settings.
 */
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal class SvgPolygon : SvgShape<Polygon>
{
    public SvgPolygon(XElement svgPart)
        : base(svgPart)
    {
    }

    public FillRule FillRule { get; private set; }

    public PointCollection Points { get; private set; }

    protected FillRule GetFillRule(string key, FillRule fallback)
    {
        var value = GetValue(key);

        try
        {
            if(string.IsNullOrEmpty(value))
            {
                return fallback;
            }

            // Only 'evenodd' and 'nonzero' are accepted. Any other text throws inside the try, so
            // the caller sees it wrapped in SvgIconException with the original as the inner
            // exception.
            return value switch
            {
                "evenodd" => FillRule.EvenOdd,
                "nonzero" => FillRule.Nonzero,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"{nameof(value)} is not specified. (value:{value})")
            };
        }
        catch (Exception exception)
        {
            throw new SvgIconException($"Could not convert value '{value}' to {nameof(FillRule)}. Look at inner exception.", exception);
        }
    }

    protected PointCollection? GetPoints(string key, PointCollection? fallback)
    {
        var value = GetValue(key);

        try
        {
            if (string.IsNullOrEmpty(value))
            {
                return fallback;
            }

            // PointCollectionConverter reads coordinate pairs separated by commas or spaces, so
            // '0,0 10,0 10,10' gives a three-point triangle.
            return new PointCollectionConverter().ConvertFrom(value) as PointCollection;
        }
        catch (Exception exception)
        {
            throw new SvgIconException($"Could not convert value '{value}' to {nameof(PointCollection)}. Look at inner exception.", exception);
        }
    }

    protected override Polygon InternalCreateDependencyObject()
    {
        // The single stroke-linecap value sets both the start and end caps.
        return new Polygon
        {
            Fill = Fill,
            FillRule = FillRule,
            Points = Points,
            Stroke = Stroke,
            StrokeThickness = StrokeWidth,
            StrokeMiterLimit = StrokeMiterLimit,
            StrokeLineJoin = StrokeLineJoin,
            StrokeStartLineCap = StrokeLineCap,
            StrokeEndLineCap = StrokeLineCap,
            Opacity = Opacity
        };
    }

    protected override void InternalInitialize()
    {
        // Without fill-rule the polygon uses EvenOdd. Without points, Points stays null.
        FillRule = GetFillRule("fill-rule", FillRule.EvenOdd);
        Points = GetPoints("points", null);

        base.InternalInitialize();
    }
}
