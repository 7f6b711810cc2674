/*
 * Renders a WPF element into a PNG byte array. The element is sized and laid out by ForceDraw,
 * drawn into a bitmap, and the bitmap is then encoded as a single PNG frame.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyravex.Windows
{
    public static class ImageHelper
    {
        //http://stackoverflow.com/questions/905385/rendertargetbitmap-xaml-to-png
        public static void ForceDraw(FrameworkElement element, double outputWidth, double outputHeight)
        {
            // The element gets half the requested size because the bitmap below is rendered at 192
            // DPI, twice the 96 DPI of device-independent units. For example, an 800x600 output
            // makes a 400x300 element that fills 800x600 pixels.
            double width = outputWidth / 2;
            double height = outputHeight / 2;
            element.Width = width;
            element.Height = height;

            element.Measure(new Size(width, height));
            element.Arrange(new Rect(new Size(0, 0)));

            // Wrapping the element in a Viewbox and running layout on both forces the element to
            // be measured and arranged before it is rendered.
            var v = new Viewbox {Child = element};

            v.Measure(element.RenderSize);
            v.Arrange(new Rect(new Point(0, 0), element.RenderSize));

            element.UpdateLayout();
            v.UpdateLayout();
        }

        public static byte[] GetImageBytes(FrameworkElement element, double outputWidth, double outputHeight)
        {
            return EncodeAsPngByteArray(RenderElementToBitmap(element, outputWidth, outputHeight));
        }

        private static RenderTargetBitmap RenderElementToBitmap(FrameworkElement element, double outputWidth, double outputHeight)
        {

            ForceDraw(element, outputWidth, outputHeight);
                
            // The pixel size is the output size cut to an int, so 800.9 gives 800 pixels.
            var rtb = new RenderTargetBitmap(
            (int)outputWidth, (int)outputHeight, 192, 192, PixelFormats.Default);
            rtb.Render(element);

            return rtb;
        }

        private static byte[] EncodeAsPngByteArray(BitmapSource rtb)
        {
            var enc = new PngBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(rtb));

            byte[] arr;
            using (var stream = new MemoryStream())
            {
                enc.Save(stream);
                arr = stream.ToArray();
            }
            return arr;
        }
    }
}
