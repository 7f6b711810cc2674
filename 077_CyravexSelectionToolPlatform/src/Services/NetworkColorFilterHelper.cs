using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;

namespace Cyravex.SelectionTool.Platform.Services
{
    /// <summary>
    /// Pixel work assumes 4 bytes per pixel in blue, green, red, alpha order, which only Bgra32 and
    /// Bgr32 provide.
    /// </summary>
    internal static class NetworkColorFilterHelper
    {
        /// <summary>
        /// Unfortunately we cannot programatically create SVG files, which is the preferred data type for images.
        /// We have to stick with PNG/BMP etc.
        /// To get a consistent appearance we simply replace the colors of the equipment and network with the designated image color in the preview, too.
        /// </summary>
        /// <param name="imageSource">
        /// The orignal imagepath from service configuration.
        /// </param>
        /// <exception cref="GraphicPresenterException"></exception>
        public static BitmapSource ApplyNetworkColorFilter(string imageSource)
        {
            // Only a string path is passed here, so it always takes the Uri branch of LoadImage; a
            // relative path makes the Uri constructor throw.
            var source = LoadImage(imageSource);

            // Any other pixel format is returned unchanged because the byte layout below would not
            // match it.
            if (source.Format != PixelFormats.Bgra32 && source.Format != PixelFormats.Bgr32)
            {
                return source;
            }

            var pixels = GetPixels(source);

            // Steps one pixel at a time; byte i+3 (alpha or padding) is left as is.
            for (var i = 0; i < pixels.Length; i += 4)
            {
                if (IsFilteredColor(pixels, i))
                {
                    SetToDefault(pixels, i);
                }
            }

            var format = source.Format;
            var newSource = new WriteableBitmap(source.PixelWidth, source.PixelHeight, source.DpiX, source.DpiY, format, null);
            // The stride must equal the one used in GetPixels, otherwise rows shift.
            newSource.WritePixels(new(0, 0, source.PixelWidth, source.PixelHeight), pixels, source.PixelWidth * 4, 0);
            // Freezing makes the bitmap usable from threads other than the one that created it.
            newSource.Freeze();

            return newSource;
        }

        private static byte[] GetPixels(BitmapImage image)
        {
            var stride = image.PixelWidth * 4;
            var size = image.PixelHeight * stride;

            var pixels = new byte[size];
            image.CopyPixels(pixels, stride, 0);

            return pixels;
        }

        private static bool IsFilteredColor(byte[] pixels, int i)
        {
            var blue = pixels[i];
            var green = pixels[i + 1];
            var red = pixels[i + 2];

            const int rFactor = 70;

            // The first match catches greenish pixels: green above 116, red below 100, and green
            // plus 70 beyond red plus blue. Example: B=80, G=150, R=60 gives 220 > 140, so it
            // matches.
            var isFirstMatch = green > 116 && red < 100 && green + rFactor > red + blue;
            // The second match catches magenta-like pixels: red and blue both above 150 and
            // together more than three times green.
            var isSecondMatch = red > 150 && blue > 150 && red + blue > 3 * green;

            return isFirstMatch || isSecondMatch;
        }

        private static BitmapImage LoadImage(object imageSource) => imageSource switch
        {
            BitmapImage mageFile              => mageFile,
            string      imagePath             => new(new(imagePath)),
            _                                 => throw new GraphicPresenterException("Unknown type of image source.")
        };

        private static void SetToDefault(byte[] pixels, int i)
        {
            // Bytes are written in BGR order: blue 133, green 116, red 97.
            pixels[i] =     133;
            pixels[i + 1] = 116;
            pixels[i + 2] = 97;
        }
    }
}
