/*
 * Base for svg elements that become a FrameworkElement with their own size. Initialization reads
 * height and width, with NaN (WPF's automatic size) as the default, before the shared opacity
 * read.
 */
using System.Windows;
using System.Xml.Linq;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal abstract class SvgElement<T> : SvgObject<T>
    where T : FrameworkElement
{
    protected SvgElement(XElement svgPart)
        : base(svgPart)
    {
    }

    public double Height { get; private set; }

    public double Width { get; private set; }

    /// <summary>
    /// Derived types must override this. Reaching it raises SvgIconException.
    /// </summary>
    protected override T InternalCreateDependencyObject()
    {
        throw new SvgIconException($"The base class cannot return a {nameof(FrameworkElement)}. Overwrite method 'InternalCreateDependencyObject' in the derived class.");
    }

    protected override void InternalInitialize()
    {
        Height = GetDouble("height", double.NaN);
        Width = GetDouble("width", double.NaN);

        base.InternalInitialize();
    }
}
