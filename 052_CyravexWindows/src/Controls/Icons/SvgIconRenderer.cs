using System.Xml.Linq;
using Cyravex.Windows.Controls.Icons.SvgElements;
using Cyravex.Windows.Controls.Image;
using Cyravex.Collections.Generic;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Cyravex.Windows.Controls.Icons;

/// <summary>
/// Renders SVG XML elements to WPF <see cref="FrameworkElement"/> objects such as <see cref="Canvas"/>, <see cref="Path"/> and <see cref="Rectangle"/>.
/// </summary>
internal class SvgIconRenderer
{
    /// <summary>
    /// Gets or sets value that indicates if svg elements with dynamic fill and stroke colors should be converted to 
    /// dynamic fill and stroke colors to support WPF dynamic theming between light and dark.
    /// </summary>
    public bool UseInvertColors { get; set; }

    /// <summary>
    /// Converts a XML svg part of type 'svg' to a <see cref="Canvas"/> object.
    /// </summary>
    /// <param name="svgPart">XML node of type 'svg'.</param>
    /// <returns>The converted <see cref="Canvas"/>.</returns>
    public Canvas AsCanvas(XElement svgPart)
    {
        // Only height and width reach the canvas; gradients and class styles are not passed to it,
        // and no child elements are added here.
        ArgumentNullException.ThrowIfNull(svgPart);

        var svgCanvas = new SvgCanvas(svgPart);

        svgCanvas.Initialize();

        return svgCanvas.CreateDependencyObject();
    }

    /// <summary>
    /// Converts a XML svg part of type 'circle' to a <see cref="Ellipse"/> object.
    /// </summary>
    /// <param name="svgPart">XML node of type 'circle'.</param>
    /// <returns>The converted <see cref="Ellipse"/>.</returns>
    public Ellipse AsCircle(XElement svgPart)
    {
        ArgumentNullException.ThrowIfNull(svgPart);

        var svgEllipse = new SvgEllipse(svgPart)
        {
            UseInvertColors = UseInvertColors,
            GlobalBrushes = _globalBrushes
        };
        // Class is known only after construction, and class styles must be set before Initialize,
        // because Initialize reads every value through GetValue, which falls back to these styles.
        svgEllipse.GlobalStyles = GetGlobalStyles(svgEllipse.Class, _globalStyles);

        svgEllipse.Initialize();

        return svgEllipse.CreateDependencyObject();
    }

    /// <summary>
    /// Converts a XML svg part of type 'image' to a <see cref="FrameworkElement"/> object.
    /// </summary>
    /// <param name="svgPart">XML node of type 'image'.</param>
    /// <returns>The converted <see cref="FrameworkElement"/>.</returns>
    public FrameworkElement? AsImage(XElement svgPart)
    {
        ArgumentNullException.ThrowIfNull(svgPart);

        FrameworkElement? returnValue;
        // Matched by local name only, so both 'xlink:href' and a plain 'href' are accepted; the
        // first such attribute wins.
        var xlinkHhref = svgPart.Attributes().FirstOrDefault(item => "href" == item.Name.LocalName);

        if (xlinkHhref != null)
        {
            // Null when the href value is empty.
            returnValue = DrawBase64Image(xlinkHhref.Value, svgPart);
        }
        else
        {
            // An image element without any href attribute is rejected.
            throw new SvgIconException("muss noch spezifiert werden");
        }

        return returnValue;
    }

    /// <summary>
    /// Converts a XML svg part of type 'path' to a <see cref="Path"/> object.
    /// </summary>
    /// <param name="svgPart">XML node of type 'path'.</param>
    /// <returns>The converted <see cref="Path"/>.</returns>
    public Path? AsPath(XElement svgPart)
    {
        ArgumentNullException.ThrowIfNull(svgPart);

        var svgPath = new SvgPath(svgPart)
        {
            UseInvertColors = UseInvertColors,
            GlobalBrushes = _globalBrushes
        };
        // Set before Initialize, as in AsCircle.
        svgPath.GlobalStyles = GetGlobalStyles(svgPath.Class, _globalStyles);

        svgPath.Initialize();

        // A path without a 'd' value yields null, so callers must be ready to skip it.
        return svgPath.Data == null ? null : svgPath.CreateDependencyObject();
    }

    /// <summary>
    /// Converts a XML svg part of type 'polygon' to a <see cref="Polygon"/> object.
    /// </summary>
    /// <param name="svgPart">XML node of type 'polygon'.</param>
    /// <returns>The converted <see cref="Polygon"/>.</returns>
    public Polygon AsPolygon(XElement svgPart)
    {
        ArgumentNullException.ThrowIfNull(svgPart);

        var svgPolygon = new SvgPolygon(svgPart)
        {
            UseInvertColors = UseInvertColors,
            GlobalBrushes = _globalBrushes
        };
        // Set before Initialize, as in AsCircle.
        svgPolygon.GlobalStyles = GetGlobalStyles(svgPolygon.Class, _globalStyles);
        svgPolygon.Initialize();

        return svgPolygon.CreateDependencyObject();
    }

    /// <summary>
    /// Converts a XML svg part of type 'rect' to a <see cref="Rectangle"/> object.
    /// </summary>
    /// <param name="svgPart">XML node of type 'rect'.</param>
    /// <returns>The converted <see cref="Rectangle"/>.</returns>
    public Rectangle AsRect(XElement svgPart)
    {
        ArgumentNullException.ThrowIfNull(svgPart);

        var svgRectangle = new SvgRectangle(svgPart)
        {
            UseInvertColors = UseInvertColors,
            GlobalBrushes = _globalBrushes
        };
        // Set before Initialize, as in AsCircle.
        svgRectangle.GlobalStyles = GetGlobalStyles(svgRectangle.Class, _globalStyles);

        svgRectangle.Initialize();

        return svgRectangle.CreateDependencyObject();
    }

    /// <summary>
    /// Shared by every element this renderer converts: brushes keyed by gradient id, styles keyed
    /// by class name without the leading dot. LoadLinearGradient and LoadStyles must run before the
    /// shapes that refer to them, because shapes resolve brushes and styles during Initialize.
    /// </summary>
    private readonly Dictionary<string, Brush> _globalBrushes = new Dictionary<string, Brush>();
    private readonly Dictionary<string, string> _globalStyles = new Dictionary<string, string>();

    private static Base64Image? DrawBase64Image(string xlinkHhref, XElement svgPart)
    {
        ArgumentNullException.ThrowIfNull(svgPart);

        if(string.IsNullOrEmpty(xlinkHhref))
        {
            return null;
        }

        var svgBase64Image = new SvgBase64Image(svgPart, xlinkHhref);

        svgBase64Image.Initialize();

        return string.IsNullOrEmpty(svgBase64Image.Base64Source) ? null : svgBase64Image.CreateDependencyObject();
    }

    /// <summary>
    /// An empty class or a class without a loaded rule gives an empty dictionary, so values fall
    /// back to element defaults. The style text is parsed again on every call.
    /// </summary>
    private Dictionary<string, string> GetGlobalStyles(string svgClass, Dictionary<string, string> globalStyles)
    {
        if(string.IsNullOrEmpty(svgClass) || false == globalStyles.ContainsKey(svgClass))
        {
            return new Dictionary<string, string>();
        }

        var styles = globalStyles[svgClass];

        var svgStyle = new SvgStyle();

        return svgStyle.GetStyles(styles);
    }

    #region Styles

    /// <summary>
    /// Converts and add a XML svg part of type 'linearGradient' and svg parts of type 'stop' to a <see cref="LinearGradientBrush"/> object.
    /// </summary>
    /// <param name="svgPart">XML node of type 'linearGradient'.</param>
    public void LoadLinearGradient(XElement svgPart)
    {
        ArgumentNullException.ThrowIfNull(svgPart);

        var svgLinearGradientBrush = new SvgLinearGradientBrush(svgPart)
        {
            UseInvertColors = UseInvertColors,
            GlobalBrushes = _globalBrushes
        };

        svgLinearGradientBrush.Initialize();

        // The id is the key shapes use in 'url(#id)', so a gradient without one could never be
        // referenced.
        if(string.IsNullOrEmpty(svgLinearGradientBrush.Id))
        {
            throw new SvgIconException("LinearGradient needs attributes 'id'");
        }

        var linearGradientBrush = svgLinearGradientBrush.CreateDependencyObject();
            
        // Stops are added in document order.
        foreach (var gradientStop in svgLinearGradientBrush.GradientStops)
        {
            linearGradientBrush.GradientStops.Add(gradientStop);
        }

        // Dictionary.Add throws ArgumentException when a second gradient uses the same id.
        _globalBrushes.Add(svgLinearGradientBrush.Id, linearGradientBrush);
    }

    public void LoadStyles(XElement svgPart)
    {
        ArgumentNullException.ThrowIfNull(svgPart);

        var objType = svgPart.Attribute("type")?.Value;
        // A missing 'type' attribute gives null and is rejected as well.
        if(objType != "text/css")
        {
            throw new SvgIconException($"Unknown type of styles (Value: {objType})");
        }

        var styles = new Dictionary<string, string>();

        using (var reader = new System.IO.StringReader(svgPart.Value))
        {
            string? line;
            // Parsing is line based, so each rule must sit on one line. For '.cls-1{fill:#fff;}'
            // the key is 'cls-1' and the value 'fill:#fff;'. Lines with more than one selector or
            // body match, and rules spread over several lines, are ignored.
            do
            {
                line = reader.ReadLine();
                if(!string.IsNullOrEmpty(line))
                {
                    var collectionKeys = Regex.Matches(line, "\\.(.*?)\\{");
                    if(collectionKeys.Count == 1)
                    {
                        var collectionValues = Regex.Matches(line, "\\{(.*?)\\}");

                        if(collectionValues.Count == 1)
                        {
                            // A class defined twice in the same style block makes Add throw.
                            styles.Add(collectionKeys[0].Groups[1].Value, collectionValues[0].Groups[1].Value);
                        }
                    }
                }
            } while (line != null);
        }

        // Rules are merged into the styles used by all later shape conversions.
        _globalStyles.AddRange(styles, true);
    }

    #endregion
}
