/*
 * Export crops fixed margins off a rendered network graphic and saves the rest as an interlaced
 * PNG file. GetBitmap copies the WPF BitmapSource into a GDI+ bitmap, CutBitmap clones the inner
 * rectangle, and GetBitmapSource turns the cut bitmap back into a BitmapSource through a GDI
 * handle that is freed afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Imaging = System.Drawing.Imaging;
using MediaImaging = System.Windows.Media.Imaging;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Views.Services;

internal static class NetworkConfiguratorGraphicExportHelper
{
    /// <summary>
    /// Margins are given at 96 DPI and are scaled by the export resolution; the DC 24 V variant
    /// uses a taller top margin.
    /// </summary>
    const double Left = 0, Top = 26, TopDc24V = 38, Right = 90, Bottom = 90, DefaultResolution = 96;

    private static Bitmap CutBitmap(Bitmap bitmap, double xPosition, double yPosition, double width, double heigth)
    {
        var rect = new Rectangle((int)xPosition, (int)yPosition, (int)width, (int)heigth);
        // The int casts truncate fractional sizes, and the rectangle has to lie inside the bitmap.
        return bitmap.Clone(rect, bitmap.PixelFormat);
    }

    public static void Export(BitmapSource bitmapSource, string savePath, double resolution, double zoomFactor, bool dc24V)
    {
        // Example: resolution 192 gives ratio 2, so top is 52 (76 with dc24V); with zoomFactor
        // 1.5, right and bottom become 270, and a 2000x1500 image is cut to 1730x1178.
        var ratio = resolution / DefaultResolution;

        // Abmessungen des auszuschneidenden Bereichs in Abhängigkeit vom gewählten Export-Zoom
        var top = (dc24V ? TopDc24V : Top) * ratio;
        var left = Left * ratio;
        var right = Right * ratio * zoomFactor;
        var bottom = Bottom * ratio * zoomFactor;

        Bitmap bitmap = GetBitmap(bitmapSource);

        // Left and top shift the crop origin, while right and bottom only shrink it, so all four
        // margins are subtracted here.
        double clippedWidth = bitmap.Width - right - left;
        double clippedHeight = bitmap.Height - bottom - top;

        bitmapSource = GetBitmapSource(CutBitmap(bitmap, left, top, clippedWidth, clippedHeight));

        var encoder = new MediaImaging.PngBitmapEncoder { Interlace = MediaImaging.PngInterlaceOption.On };
        encoder.Frames.Add(MediaImaging.BitmapFrame.Create(bitmapSource));

        // FileMode.Create overwrites any existing file at savePath.
        using var fileStream = new FileStream(savePath, FileMode.Create);

        encoder.Save(fileStream);
        fileStream.Close();
    }

    private static Bitmap GetBitmap(BitmapSource source)
    {
        var bmp = new Bitmap(source.PixelWidth, source.PixelHeight, Imaging.PixelFormat.Format32bppPArgb);
        BitmapData data = bmp.LockBits(new Rectangle(System.Drawing.Point.Empty, bmp.Size), ImageLockMode.WriteOnly, Imaging.PixelFormat.Format32bppPArgb);
        // Int32Rect.Empty copies the whole source, and the buffer size is Height times Stride of
        // the locked bits.
        source.CopyPixels(Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
        bmp.UnlockBits(data);
        return bmp;
    }

    private static BitmapSource GetBitmapSource(Bitmap bitmap)
    {
        // GetHbitmap returns a new GDI handle that the caller owns, so the finally block deletes
        // it even if the conversion throws.
        IntPtr hBitmap = bitmap.GetHbitmap();
        try
        {
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
        finally
        {
            DeleteObject(hBitmap);
        }
    }

    [DllImport("gdi32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool DeleteObject(IntPtr hObject);
}
