using System;

namespace Cyravex.Windows
{
    /// <summary>
    /// A graphic that can be exported as an image (see <see cref="IGraphicPresenterService"/>).
    /// </summary>
    public interface IGraphicPresenter
    {
        /// <summary>
        /// gets the size of the graphic's area (width, height)
        /// </summary>
        Tuple<double, double> AreaSize { get; }

        /// <summary>
        /// Renders the graphic; the result depends on the format (bytes, bitmap, ...), null when the export fails.
        /// </summary>
        object ExportImage(ImageEncoders imageEncoder = ImageEncoders.Png,
            ImageExportFormats outputFormat = ImageExportFormats.ApplicationFiles, double resolution = 96);

        /// <summary>
        /// Renders the graphic in the background and hands the result to the callback.
        /// </summary>
        void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.Png,
            ImageExportFormats outputFormat = ImageExportFormats.ApplicationFiles, double resolution = 96);
    }

    /// <summary>
    /// encoders an exported graphic is written with
    /// </summary>
    public enum ImageEncoders
    {
        None,
        Normal,
        Png,
        PNG = Png,
        PngBitmapEncoder,
        SystemDrawingPng,
        TstPng,
        Bmp,
        Jpeg,
        Pdf,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        PngImage
    }

    /// <summary>
    /// forms an exported graphic is handed back in
    /// </summary>
    public enum ImageExportFormats
    {
        Undefined,
        Default,
        Normal,
        ApplicationFiles,
        ExportWithHeader,
        TransparentBackground,
        Color,
        Bytes,
        Graphic,
        Image,
        Bitmap,
        Bmp,
        BMP = Bmp,
        Png,
        Svg,
        Grf,
        RAW,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        Original
    }
}
