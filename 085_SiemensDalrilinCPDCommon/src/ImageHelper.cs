// Loads the designer's pictures (icons, device graphics) from the resources of the assembly that ships them.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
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
    }
}
