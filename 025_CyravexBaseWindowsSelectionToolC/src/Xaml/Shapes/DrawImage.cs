/*
 * Paints an image file into the box at CanvasLeft and CanvasTop with Width and Height, using an
 * ImageBrush so that Stretch decides how the bitmap fits the box.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes;

internal class DrawImage : IDrawObject
{
    public double CanvasLeft { get; set; }

    public double CanvasTop { get; set; }

    public void Draw(DrawingContext drawingContext)
    {
        // A new BitmapImage is loaded from ImageUri on every Draw call, and the rectangle has no
        // outline pen.
        var ib = new ImageBrush { ImageSource = new BitmapImage(ImageUri), Stretch = Stretch };

        drawingContext.DrawRectangle(ib, null, new Rect(CanvasLeft, CanvasTop, Width, Height));
    }

    public double Height { get; set; }

    public Uri ImageUri { get; set; }
    public Stretch Stretch { get; set; }

    public double Width { get; set; }
}
