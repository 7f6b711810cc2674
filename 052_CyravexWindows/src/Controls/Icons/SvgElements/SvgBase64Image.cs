/*
 * Wraps an svg image element whose href holds a base64 data URI and turns it into a Base64Image
 * control. Initialization strips the data-URI prefix so that only the payload remains. It then
 * lets the element base read width, height and opacity.
 */
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Cyravex.Windows.Controls.Image;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal class SvgBase64Image : SvgElement<Base64Image>
{
    private readonly string _xlinkHhref;

    public SvgBase64Image(XElement svgPart, string xlinkHhref)
        : base(svgPart)
    {
        _xlinkHhref = xlinkHhref;
    }

    public string? Base64Source { get; private set; }

    private string? GetSource(string? value, string? pattern)
    {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }

        if (string.IsNullOrEmpty(pattern))
        {
            return null;
        }

        // Removes every match of the prefix pattern from the stored href, so
        // 'data:image/png;base64,AAAA' leaves 'AAAA'. An href without the prefix comes back
        // unchanged.
        return Regex.Replace(_xlinkHhref, pattern, string.Empty);
    }

    protected override Base64Image InternalCreateDependencyObject()
    {
        return new Base64Image
        {
            ShouldCompress = false,
            Base64Source = Base64Source,
            Height = Height,
            Width = Width
        };
    }

    protected override void InternalInitialize()
    {
        Base64Source = GetSource(_xlinkHhref, "data:image/(\\w+?);base64,");

        base.InternalInitialize();
    }
}
