/*
 * Draws formatted text at a canvas position with an optional rotation, which is pushed before the
 * text and popped right after so it applies to this text only.
 */
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes
{
    internal class DrawText : IDrawObject
    {
        public double CanvasLeft { get; set; }
        public double CanvasTop { get; set; }
        public void Draw(DrawingContext drawingContext)
        {
            if (RotateTransform != null)
            {
                drawingContext.PushTransform(RotateTransform);
            }
            // The point is the text's top-left corner, taken in the rotated coordinates when a
            // rotation is pushed.
            drawingContext.DrawText(FormattedText, new Point(CanvasLeft, CanvasTop));
            if (RotateTransform != null)
            {
                drawingContext.Pop();
            }
        }

        public FormattedText FormattedText { get; set; }
        public XElement XamlContent { get; set; }
        public RotateTransform RotateTransform { get; set; }
    }
}
