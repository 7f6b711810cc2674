// Loads the designer's pictures (icons, device graphics) from the resources of the assembly that ships them.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Siemens.Dalrilin.CPD.Common
{
    public static class ImageHelper
    {
        /// <summary>
        /// The image at <paramref name="relativePath"/> among the WPF resources of the assembly that holds
        /// <paramref name="typeInAssembly"/> (the calling assembly when no type is given).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetGraphic(string relativePath, Type typeInAssembly = null)
        {
            var assembly = typeInAssembly?.Assembly ?? Assembly.GetCallingAssembly();
            var uri = new Uri($"pack://application:,,,/{assembly.GetName().Name};component/{relativePath.TrimStart('/')}", UriKind.Absolute);
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = uri;
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();
            return image;
        }
    

        /// <summary>
        /// The control as it is drawn now, at screen resolution (the single-line diagram's export, 092).
        /// </summary>
        public static BitmapSource RenderToBitmap(Control control)
        {
            var size = new Size(Math.Max(1, control.ActualWidth), Math.Max(1, control.ActualHeight));
            var bitmap = new RenderTargetBitmap((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(control);
            return bitmap;
        }

        /// <summary>
        /// Asks for a file name and saves the control there as a PNG picture.
        /// </summary>
        public static void SaveAsImage(Control control)
        {
            if (control == null)
            {
                return;
            }

            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = "PNG|*.png", DefaultExt = ".png" };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(RenderToBitmap(control)));
            using var stream = System.IO.File.Create(dialog.FileName);
            encoder.Save(stream);
        }

        /// <summary>
        /// Puts the control as a picture on the clipboard.
        /// </summary>
        public static void CopyToClipboard(Control control)
        {
            if (control != null)
            {
                Clipboard.SetImage(RenderToBitmap(control));
            }
        }
    }
}
