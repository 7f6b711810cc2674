// The picture of an article for the plug-ins' views (missing from the first commit): like ArticlePrice it asks the
// host's product service, here for the article's image file; Source is null when the article has no picture.
using System;
using System.IO;
using System.Windows.Media.Imaging;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public class ArticleImage
    {
        readonly string _mlfb;

        public ArticleImage(string mlfb)
        {
            _mlfb = mlfb;
        }

        /// <summary>
        ///   Read anew on every access, so the picture follows the current product data.
        /// </summary>
        [CanBeNull]
        public BitmapSource Source
        {
            get
            {
                string path;
                try
                {
                    path = ServiceLocator.Current.GetInstance<IProductService>().GetImage(_mlfb, out _, out _);
                }
                catch (Exception)
                {
                    return null;
                }

                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    return null;
                }

                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = new Uri(Path.GetFullPath(path));
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
