/*
 * Renders XAML drawings stored as embedded resources into frozen PNG bitmaps. GetStream maps an id
 * of the form assembly\path to a manifest resource of that assembly. GetImage loads that resource
 * as a Canvas, renders and re-encodes it, and falls back to the not-found drawing when nothing
 * matches. GetImageObject wraps the result in an Image control.
 */
using System;
using System.IO;
using System.Reflection;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Desktop.Common.Infrastructure.Commons.XamlImageHelper;

public static class XamlImageHelper
{
    public const string NotfoundPath = @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.Notfound.xaml";

    public static Stream GetStream(string imageID)
    {
        // Example: "A.B\Icons.X.xaml" splits into "A.B" and "Icons.X.xaml", giving resource name
        // "A.B.Icons.X.xaml" in assembly A.B; an id with no backslash uses NotfoundPath instead.
        var splittedIDs = imageID.Split('\\');
        if (splittedIDs.Length < 2)
        {
            splittedIDs = NotfoundPath.Split('\\');
        }

        var fileIconName = string.Join(".", splittedIDs);
        var executingAssembly = Assembly.Load(splittedIDs[0]);
        executingAssembly.GetManifestResourceNames();
        var shortenedFilename = fileIconName.Replace("Siemens.Sizer.", string.Empty);
        var stream = executingAssembly.GetManifestResourceStream(shortenedFilename);
        return stream;
    }

    public static BitmapImage? GetImage(string imageId)
    {
        return Dispatcher.CurrentDispatcher.Invoke(() =>
        {
            // A null stream means no resource matched, so the not-found drawing is rendered
            // instead.
            using var stream = GetStream(imageId);
            if (stream == null)
            {
                return GetImage(NotfoundPath);
            }

            var xamlContent = (Canvas)XamlReader.Load(new StreamReader(stream).BaseStream);

            xamlContent.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            var area = new Rect(0, 0, xamlContent.Width, xamlContent.Height);

            // The bitmap size comes from the canvas's own Width and Height at 96 dpi, so the XAML
            // must set both.
            var rtb = new RenderTargetBitmap((int)xamlContent.Width, (int)xamlContent.Height, 96, 96, PixelFormats.Pbgra32);
            xamlContent.Arrange(area);
            rtb.Render(xamlContent);

            var image = new BitmapImage();
            var encoder = new PngBitmapEncoder();
            using var memoryStream = new MemoryStream();

            encoder.Frames.Add(BitmapFrame.Create(rtb));
            encoder.Save(memoryStream);
            memoryStream.Seek(0, SeekOrigin.Begin);
            image.BeginInit();
            // OnLoad decodes the whole stream during EndInit, so the image stays valid after
            // memoryStream is disposed; Freeze then allows use from other threads.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = memoryStream;
            image.EndInit();
            image.Freeze();
            return image;
        });
    }

    public static object? GetImageObject(string imageId)
    {
        return Dispatcher.CurrentDispatcher.Invoke(() =>
        {
            try
            {
                var imageObject = new Image() { Source = GetImage(imageId) };
                return imageObject;
            }
            catch (Exception)
            {
                // Any failure while building the image, such as malformed XAML, becomes a null
                // result.
                return null;
            }
        });
    }
}
