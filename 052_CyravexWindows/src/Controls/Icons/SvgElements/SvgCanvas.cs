/*
 * Builds a plain WPF Canvas sized from the svg element's width and height, which stay NaN (auto
 * size) when absent.
 */
using System.Windows.Controls;
using System.Xml.Linq;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal class SvgCanvas : SvgElement<Canvas>
{
    public SvgCanvas(XElement svgPart)
        : base(svgPart)
    {
    }

    protected override Canvas InternalCreateDependencyObject()
    {
        return new Canvas
        {
            Height = Height,
            Width = Width
        };
    }
}
