// GraphicExportOptions, RenderModes, GraphicExportHelper: render a graphic view over its view model into an image
// (bitmap or encoded bytes) for reports and exports (missing from the first commit; 016's graphic areas call them).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Cyravex.Windows.Controls.Image
{
    /// <summary>When the view is laid out before it is rendered.</summary>
    public enum RenderModes
    {
        /// <summary>The view is measured and arranged only when it is rendered.</summary>
        Lazy,

        /// <summary>The view is laid out at once and rendered from that layout.</summary>
        Immediate
    }

    public class GraphicExportOptions
    {
        public ImageEncoders Encoder { get; set; } = ImageEncoders.Png;

        public ImageExportFormats Format { get; set; } = ImageExportFormats.ApplicationFiles;

        /// <summary>Dots per inch of the rendered bitmap (96 is WPF's device-independent resolution).</summary>
        public double Resolution { get; set; } = 96;

        public RenderModes RenderMode { get; set; } = RenderModes.Lazy;

        /// <summary>Zoom of the rendered control (1 renders it at its own size).</summary>
        public double Scale { get; set; } = 1;
    }

    public static class GraphicExportHelper
    {
        private static readonly ConcurrentDictionary<string, object> Exported = new();

        /// <summary>
        /// Renders a new <typeparamref name="TControl"/> whose data context is <paramref name="dataContext"/>. The
        /// result is kept under the image id, so a second export of the same image with the same options is not
        /// rendered again.
        /// </summary>
        public static object GetExportImage<TControl>(object dataContext, string imageId, GraphicExportOptions options)
            where TControl : FrameworkElement, new()
        {
            options ??= new GraphicExportOptions();
            return GetOrAdd(imageId, options, () =>
            {
                var control = new TControl { DataContext = dataContext };
                return Encode(Render(control, options), options);
            });
        }

        /// <summary>Renders on the dispatcher of the calling thread and hands the image to the callback.</summary>
        public static void GetExportImageAsync<TControl>(object dataContext, string imageId, Action<object> exportCompletedCallBack, GraphicExportOptions options)
            where TControl : FrameworkElement, new()
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new Action(() => exportCompletedCallBack?.Invoke(GetExportImage<TControl>(dataContext, imageId, options))));
        }

        /// <summary>Exports an image file as it is (no view is rendered).</summary>
        public static object SimpleImageExport(string imagePath, string imageId, GraphicExportOptions options)
        {
            options ??= new GraphicExportOptions();
            return GetOrAdd(imageId, options, () =>
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = new Uri(Path.GetFullPath(imagePath));
                bitmap.EndInit();
                bitmap.Freeze();
                return Encode(bitmap, options);
            });
        }

        private static object GetOrAdd(string imageId, GraphicExportOptions options, Func<object> export)
        {
            if (string.IsNullOrEmpty(imageId))
            {
                return export();
            }

            var key = $"{imageId}|{options.Encoder}|{options.Format}|{options.Resolution}|{options.Scale}";
            return Exported.GetOrAdd(key, _ => export());
        }

        private static BitmapSource Render(FrameworkElement control, GraphicExportOptions options)
        {
            control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            var size = control.DesiredSize;
            control.Arrange(new Rect(size));
            control.UpdateLayout();

            // A zoomed render is a render at a resolution raised by the zoom.
            var dpi = options.Resolution * (options.Scale > 0 ? options.Scale : 1);
            var scale = dpi / 96d;
            var bitmap = new RenderTargetBitmap(
                Math.Max(1, (int)Math.Ceiling(size.Width * scale)),
                Math.Max(1, (int)Math.Ceiling(size.Height * scale)),
                dpi, dpi, PixelFormats.Pbgra32);
            bitmap.Render(control);
            bitmap.Freeze();
            return bitmap;
        }

        /// <summary>The bitmap itself for the bitmap formats, else the encoded bytes.</summary>
        private static object Encode(BitmapSource bitmap, GraphicExportOptions options)
        {
            switch (options.Format)
            {
                case ImageExportFormats.Bitmap:
                case ImageExportFormats.Image:
                case ImageExportFormats.Graphic:
                    return bitmap;
            }

            BitmapEncoder encoder = options.Encoder switch
            {
                ImageEncoders.Jpeg => new JpegBitmapEncoder(),
                ImageEncoders.Bmp => new BmpBitmapEncoder(),
                _ => new PngBitmapEncoder()
            };
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using var stream = new MemoryStream();
            encoder.Save(stream);
            return stream.ToArray();
        }
    }
}
