/*
 * Holds the bounds of a drawn region together with the IActionXamlRenderer it belongs to.
 * DrawActionRectangle creates these objects, and DrawObjectHelper de-duplicates them by StartX,
 * StartY, Width and Height.
 */
using Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes;

// ReSharper disable once CheckNamespace

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml;

public class XamlRendererArea
{
    public XamlRendererArea(IActionXamlRenderer actionXamlRenderer, double startX, double startY, double width,
        double height)
    {
        ActionXamlRenderer = actionXamlRenderer;
        StartX = startX;
        StartY = startY;
        Width = width;
        Height = height;
    }

    public IActionXamlRenderer ActionXamlRenderer { get; set; }

    public double StartX { get; set; }

    public double StartY { get; set; }

    public double Height { get; set; }

    public double Width { get; set; }
}
