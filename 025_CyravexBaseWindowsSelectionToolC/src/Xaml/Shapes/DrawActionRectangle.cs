/*
 * Draws the rectangle first, then, if the XAML element has a non-empty Name that matches an
 * IActionXamlRenderer in XamlAreasContexts, stores the drawn bounds on that renderer and registers
 * a matching XamlRendererArea in XamlRenderAreas. If the name, the context list or a match is
 * missing, the area steps are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes;

internal class DrawActionRectangle : DrawRectangle
{
    public override void Draw(DrawingContext drawingContext)
    {
        base.Draw(drawingContext);

        var nameAttribute = XamlContent.Attribute("Name");
        if (nameAttribute == null)
            return;

        var attributeName = nameAttribute.Value;
        if (string.IsNullOrEmpty(attributeName))
            return;

        if (XamlAreasContexts == null)
            return;

        // The first renderer with a matching Name wins, and later ones with the same Name are
        // ignored.
        var context = XamlAreasContexts.FirstOrDefault(context1 => context1.Name == attributeName);
        if (context == null)
            return;

        context.AreaStartX = CanvasLeft;
        context.AreaStartY = CanvasTop;
        context.AreaWidth = Width;
        context.AreaHeight = Height;

        // An area with the same position and size is not added twice, so repeated draws keep one
        // entry.
        DrawObjectHelper.AddXamlRendererArea(new XamlRendererArea(context, CanvasLeft, CanvasTop, Width, Height), XamlRenderAreas);
    }

    public XElement XamlContent { get; set; }
    public IList<XamlRendererArea> XamlRenderAreas { get; set; }
    public IEnumerable<IActionXamlRenderer> XamlAreasContexts { get; set; }
}
