/*
 * Turns an svg linearGradient element into a LinearGradientBrush. Initialization reads the x1, y1,
 * x2, y2 endpoints and the brush is built from them. The renderer then adds the stops enumerated
 * from the element's stop children and registers the brush under its id.
 */
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal class SvgLinearGradientBrush : SvgObject<LinearGradientBrush>
{
    public SvgLinearGradientBrush(XElement svgPart)
        : base(svgPart)
    {
        // Read in the constructor, so the id is available without initialization.
        Id = SvgPart.Attribute("id")?.Value;
    }

    /// <summary>
    /// Lazy: each enumeration builds, initializes and converts new stop objects, skipping any child
    /// that is not 'stop'.
    /// </summary>
    public IEnumerable<GradientStop> GradientStops
    {
        get
        {
            foreach (var item in SvgPart.Elements())
            {
                if ("stop" != item.Name.LocalName)
                {
                    continue;
                }

                var svgGradientStop = new SvgGradientStop(item);

                svgGradientStop.Initialize();

                yield return svgGradientStop.CreateDependencyObject();
            }
        } 
    }

    public string Id { get; } 

    public double X1 { get; private set; }

    public double X2 { get; private set; }

    public double Y1 { get; private set; }

    public double Y2 { get; private set; }

    protected override LinearGradientBrush InternalCreateDependencyObject()
    {
        // Endpoints use the brush's default relative mapping, so x1=0, x2=1, y1=y2=0 runs left to
        // right across the filled bounds.
        var returnValue = new LinearGradientBrush
        {
            StartPoint = new Point(X1, Y1),
            EndPoint = new Point(X2, Y2)
        };

        return returnValue;
    }

    protected override void InternalInitialize()
    {
        X1 = GetDouble("x1", 0);
        X2 = GetDouble("x2", 0);
        Y1 = GetDouble("y1", 0);
        Y2 = GetDouble("y2", 0);

        base.InternalInitialize();
    }
}
