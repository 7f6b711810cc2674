/*
 * Renders content produced by a factory into PNG bytes with WPF. ToByteArray picks the thread: the
 * application's dispatcher thread if there is one, else the current thread if it is STA, else a
 * new STA background thread. Each path wraps the content in a white Grid, lays it out, renders it
 * to a bitmap at the requested DPI and encodes it as PNG. Any failure yields an empty array
 * instead of an exception.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Cyravex.Plugin;

internal class FrameworkElementRenderer
{
    /// <summary>
    /// Content that is not a FrameworkElement is wrapped in a ContentControl, and the infinite
    /// measure lets the Grid take the content's natural size.
    /// </summary>
    private static Grid CreateFrameworkElement(Func<object> factory)
    {
        object content = factory();
        Grid border = new()
        {
            Children = { content is FrameworkElement boundTemplate ? boundTemplate : new ContentControl { Content = content } },
            Background = Brushes.White
        };

        border.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        border.Arrange(new Rect(new Size(0.0, 0.0)));
        border.UpdateLayout();
        return border;
    }

    private byte[] ExportImageOnNewThread(Func<object> factory, double resolution)
    {
        byte[] image = null;
        Thread thread = new(
            () =>
            {
                try
                {
                    image = InternalExportImage(factory, resolution);
                }
                catch
                {
                    // Errors give an empty array, the same result the caller gets from
                    // ToByteArray's own catch.
                    image = new byte[0];
                }
                finally
                {
                    // Stops this thread's dispatcher so the thread can end.
                    Dispatcher.CurrentDispatcher.InvokeShutdown();
                }
            });
        // WPF elements can only be created and rendered on an STA thread.
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
        // Join blocks until the worker has set image, so the captured value is complete when read.
        thread.Join();
        return image;
    }

    private byte[] InternalExportImage(Func<object> factory, double resolution)
    {
        Grid element = CreateFrameworkElement(factory);

        return Render(element, resolution);
    }

    private byte[] Render(FrameworkElement exportElement, double resolution)
    {
        double height = exportElement.RenderSize.Height;
        // A zero-size element falls back to 1000 units per side.
        if (Math.Abs(height) < double.Epsilon)
        {
            height = 1000;
        }

        double width = exportElement.RenderSize.Width;
        if (Math.Abs(width) < double.Epsilon)
        {
            width = 1000;
        }

        // WPF units are 1/96 inch, so resolution 192 gives scalar 2 and a 500×300 element becomes
        // a 1000×600 pixel bitmap.
        double scalar = resolution / 96;
        double imageHeight = height * scalar;
        double imageWidth = width * scalar;

        exportElement.Measure(new Size(width, height));
        exportElement.Arrange(new Rect(exportElement.DesiredSize));
        exportElement.UpdateLayout();

        HwndSource source = new(new HwndSourceParameters());

        source.RootVisual = exportElement;
        source.Dispose();

        // The casts truncate fractional pixel sizes.
        RenderTargetBitmap bitmap = new((int) imageWidth, (int) imageHeight, resolution, resolution, PixelFormats.Pbgra32);

        bitmap.Render(exportElement);

        // Required to reset for subsequent exports.
        exportElement.InvalidateMeasure();

        return ToBytes(bitmap);
    }

    /// <summary>
    ///   Helper method to render a tree item content to a byte array
    /// </summary>
    /// <param name="factory">A factory to create the content that should be exported</param>
    /// <param name="resolution">Resolution of the rendering</param>
    /// <returns>The content as byte array</returns>
    public byte[] ToByteArray(Func<object> factory, double resolution)
    {
        try
        {
            if (Application.Current?.Dispatcher != null)
            {
                // Already on the UI thread, so the export runs directly.
                if (Thread.CurrentThread == Application.Current.Dispatcher.Thread)
                {
                    return InternalExportImage(factory, resolution);
                }

                byte[] result = new byte[0];
                // Invoke runs the export synchronously on the UI thread at Render priority and
                // waits for it before result is returned.
                Application.Current.Dispatcher.Invoke(() => result = InternalExportImage(factory, resolution), DispatcherPriority.Render);
                return result;
            }

            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                return InternalExportImage(factory, resolution);
            }

            return ExportImageOnNewThread(factory, resolution);
        }
        catch
        {
            return new byte[0];
        }
    }

    private static byte[] ToBytes(BitmapSource bitmap)
    {
        PngBitmapEncoder pngEncoder = new();
        pngEncoder.Frames.Add(BitmapFrame.Create(bitmap));

        using MemoryStream outputStream = new();
        pngEncoder.Save(outputStream);

        return outputStream.ToArray();
    }
}
