/*
 * Resolves localized texts and images for a culture and hands the images to WPF. Text lookups try
 * the UITexts resources first and then DataTexts. Image lookups try UIImages, then DataImages,
 * then a fixed unknown-device bitmap, and convert the GDI+ Bitmap into a frozen BitmapSource by
 * copying its locked pixel memory and, for indexed formats, its palette. The overloads without a
 * culture take it from GetCurrentCulture, which uses the assignable CultureProvider or falls back
 * to English, so CultureProvider should be assigned before they run.
 */
using Desktop.Common.Infrastructure.DataResources;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.UIResources;
using Cyravex.Plugin;
using Shared.Common.UI.Resources;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Media.Imaging;
// The images are the bitmaps of 128, not the key strings of 120.
using UIImages = Desktop.Common.Infrastructure.UIResources.UIImages;

namespace Desktop.Plugin
{
    public class SizerDesktopGlobalization : ISizerDesktopGlobalization, ICultureProvider
    {
        private readonly ISizerLogging _logger;
        public SizerDesktopGlobalization(ISizerLogging logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Assigned from outside after construction. While it is null, GetCurrentCulture logs an
        /// error on every call and returns English.
        /// </summary>
        public Cyravex.Plugin.ICultureProvider CultureProvider { get; set; }

        /// <summary>
        /// The checks run in this order: a null culture gives an empty string; culture fo-FO gives
        /// a fixed literal even when the id is empty; then a null or empty id gives an empty string
        /// or null, depending on returnIdIfNotFound.
        /// </summary>
        public string GetTranslatedText(string id, CultureInfo culture, bool returnIdIfNotFound = true)
        {
            if (culture is
                null)
            {
                return string.Empty;
            }

            if (culture.Equals(CultureInfo.GetCultureInfo("fo-FO")))
            {
                return "xxxxx";
            }

            if (string.IsNullOrEmpty(id))
            {
                return returnIdIfNotFound ? string.Empty : (string)null;
            }

            // The neutral culture zh is replaced by zh-Hans before lookup, so both read the same
            // resources.
            if (culture.Equals(CultureInfo.GetCultureInfo("zh")))
            {
                culture = CultureInfo.GetCultureInfo("zh-Hans");
            }

            // UITexts wins when both resource sets define the id. An empty string found here
            // counts as missing and falls through to DataTexts.
            var result = UITexts.ResourceManager.GetString(id, culture);

            if (string.IsNullOrEmpty(result) == false)
            {
                return result;
            }

            result = DataTexts.ResourceManager.GetString(id, culture);

            if (string.IsNullOrEmpty(result))
            {
                // Example: an id "Foo" found in neither set returns "Foo" when returnIdIfNotFound
                // is true, and null otherwise.
                result = returnIdIfNotFound ? $"{id}" : null;
            }

            return result;
        }


        public string GetTranslatedText(string id, bool returnIdIfNotFound = true)
        {
            return GetTranslatedText(id, GetCurrentCulture(), returnIdIfNotFound);
        }


        /// <summary>
        /// An empty id returns null before the culture is looked at. Culture fo-FO then selects one
        /// fixed image. Other cultures try UIImages, then DataImages, then the unknown-device
        /// image, and return null only when even that one is missing.
        /// </summary>
        public BitmapSource GetTranslatedPicture(string id, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            Bitmap translatedPicture;

            if (Equals(culture, CultureInfo.GetCultureInfo("fo-FO")))
            {
                translatedPicture = UIImages.ID_XXX;
            }
            else
            {
                translatedPicture = UIImages.ResourceManager.GetObject(id, culture) as Bitmap;

                if (translatedPicture == null)
                {
                    translatedPicture = DataImages.ResourceManager.GetObject(id, culture) as Bitmap;
                }

                if (translatedPicture == null)
                {
                    translatedPicture = UIImages.ID_UnknownDevice;
                }

                if (translatedPicture == null)
                {
                    return null;
                }
            }

            return BitmapToBitmapSource(translatedPicture);
        }


        public BitmapSource GetTranslatedPicture(string id)
        {
            return GetTranslatedPicture(id, GetCurrentCulture());
        }

        /// <summary>
        /// GDI+ "Rgb" formats store bytes blue first in memory, which is why they map to the WPF
        /// Bgr formats. Any format not listed here maps to Rgb24.
        /// </summary>
        private System.Windows.Media.PixelFormat DrawingPixelFormat2WpfPixelFormat(System.Drawing.Imaging.PixelFormat pixformat)
        {
            switch (pixformat)
            {
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                    return PixelFormats.Bgr24;
                case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                    return PixelFormats.Bgra32;
                case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                    return PixelFormats.Bgr32;
                case System.Drawing.Imaging.PixelFormat.Format16bppRgb565:
                    return PixelFormats.Bgr565;
                case System.Drawing.Imaging.PixelFormat.Format16bppRgb555:
                    return PixelFormats.Bgr555;
                case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
                    return PixelFormats.Gray16;
                case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
                    return PixelFormats.Indexed4;
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                    return PixelFormats.Indexed8;
                default:
                    return PixelFormats.Rgb24;
            }
        }

        private BitmapSource BitmapToBitmapSource(Bitmap bitmap)
        {
            if (bitmap == null)
                return null;

            try
            {
                // The lock uses the bitmap's own pixel format, so the bytes are read without
                // conversion and match the format chosen below.
                var bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height),
                    ImageLockMode.ReadOnly, bitmap.PixelFormat);

                var pixelFormat = DrawingPixelFormat2WpfPixelFormat(bitmap.PixelFormat);

                BitmapPalette palette = null;
                // Indexed pixels hold only palette indices, so the GDI+ palette entries are
                // copied, in their order, into a WPF palette. Non-indexed formats pass a null
                // palette.
                if (pixelFormat == PixelFormats.Indexed4 || pixelFormat == PixelFormats.Indexed8)
                {
                    var colors = new System.Collections.Generic.List<System.Windows.Media.Color>();
                    foreach (var entry in bitmap.Palette.Entries)
                    {
                        colors.Add(System.Windows.Media.Color.FromArgb(entry.A, entry.R, entry.G, entry.B));
                    }
                    palette = new BitmapPalette(colors);
                }

                // The buffer size is stride times height. For example, a 10x4 Format24bppRgb image
                // has 30 bytes per row, padded to a stride of 32, so 128 bytes are read.
                var bitmapSource = BitmapSource.Create(
                    bitmapData.Width, bitmapData.Height,
                    bitmap.HorizontalResolution, bitmap.VerticalResolution,
                    pixelFormat, palette,
                    bitmapData.Scan0, bitmapData.Stride * bitmapData.Height,
                    bitmapData.Stride);

                // A frozen BitmapSource can be used from threads other than the one that created
                // it.
                if (bitmapSource.CanFreeze)
                {
                    bitmapSource.Freeze();
                }

                bitmap.UnlockBits(bitmapData);

                return bitmapSource;
            }
            catch (Exception)
            {
                // Any exception from locking or creating the image makes the caller get null
                // instead of an exception.
                return null; //image has unsupported format
            }
            finally
            {
                // The source bitmap is disposed on every path, so callers must not use it after
                // passing it in.
                bitmap.Dispose();
            }
        }

        public CultureInfo GetCurrentCulture()
        {
            if (CultureProvider == null)
            {
                _logger.GetLogger(nameof(SizerDesktopGlobalization)).Error("no culture provider set - fallback to English");
                return CultureInfo.GetCultureInfo("en");
            }
            else
            {
                return CultureProvider.GetCurrentCulture();
            }
        }
    }
}
