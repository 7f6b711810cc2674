// Written from its callers (the shapes of Xaml/Shapes, XamlRenderer, XamlRendererCache): one drawing step of the XAML
// renderer, drawn once and kept in the cache to be drawn again.
using System.Windows.Media;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml;

public interface IDrawObject
{
    void Draw(DrawingContext drawingContext);
}
