/*
 * Presents a single image as a graphic area. The constructor accepts either a BitmapImage, which
 * is frozen and supplies the graphic width and height, or any other object, which becomes the
 * source unchanged and leaves the dimensions as the base class has them. HasImage and the scale
 * factor are set only after the source is assigned. Export renders this view model through
 * ImageView, and Refresh and Reset are passed on to the source when it is itself a view model.
 */
using Cyravex.Windows;
using System;
using System.Windows.Media.Imaging;
using Cyravex.Annotations;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Logging;
using Cyravex.Windows.Controls.Image;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

internal class ImageViewModel : GraphicBaseViewModel
{
    public ImageViewModel(object image, GraphicMetaInfos graphicMetaInfos, string imageId, bool isWebGraphic = false)
        : base(graphicMetaInfos, isWebGraphic)
    {
        if (image is BitmapImage)
            InitAsBitmap(image);
        else
            GraphicSource = image;

        ImageId = imageId;

        // This runs after the source is set in either branch, so a null non-bitmap image leaves
        // HasImage false.
        HasImage = GraphicSource != null;
        GraphicScaleFactor = graphicMetaInfos.Scale;
    }

    public override string ImageId { get; }

    public override void Dispose()
    {
        // The source is disposed before the base, and only when it implements IDisposable. Frozen
        // bitmaps are not IDisposable and are simply dropped.
        DisposeImage();
        base.Dispose();
    }

    private void DisposeImage()
    {
        if (GraphicSource is IDisposable disposable)
            disposable.Dispose();
    }

    [CanBeNull]
    public override object ExportImage(ImageEncoders imageEncoder = ImageEncoders.Png,
        ImageExportFormats outputFormat = ImageExportFormats.ApplicationFiles, double resolution = 96)
    {
        // Any failure while building or rendering the export is logged, and null is returned
        // instead of throwing.
        try
        {
            var options = new GraphicExportOptions
            {
                Encoder = imageEncoder, Format = outputFormat, Resolution = resolution, RenderMode = RenderModes.Lazy
            };
            return GraphicExportHelper.GetExportImage<Views.ImageView>(this, ImageId, options);
        }
        catch (Exception e)
        {
            GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", e));
        }

        return null;
    }

    public override void ExportImageAsync(Action<object> exportCompletedCallBack,
        ImageEncoders imageEncoder = ImageEncoders.Png,
        ImageExportFormats outputFormat = ImageExportFormats.ApplicationFiles, double resolution = 96)
    {
        // Only exceptions thrown while starting the export are caught here. The callback is handed
        // to the helper, which decides when it runs.
        try
        {
            var options = new GraphicExportOptions
            {
                Encoder = imageEncoder, Format = outputFormat, Resolution = resolution, RenderMode = RenderModes.Lazy
            };
            GraphicExportHelper.GetExportImageAsync<Views.ImageView>(this, ImageId, exportCompletedCallBack, options);
        }
        catch (Exception e)
        {
            GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", e));
        }
    }

    private static BitmapImage GetFrozenImage(object image)
    {
        var bitmap = (BitmapImage)image;
        // A frozen bitmap is reused as is. Otherwise a clone is frozen, so the caller's own
        // instance is never frozen, and the copy can be read from other threads.
        if (bitmap.IsFrozen)
            return bitmap;
        var frozen = bitmap.Clone();
        frozen.Freeze();
        return frozen;
    }

    [CanBeNull]
    public override IIdentifiable<string> GetIdentifiable()
    {
        return null;
    }

    public override string GetIdentifierId()
    {
        return null;
    }

    private void InitAsBitmap(object image)
    {
        var bitmap = GetFrozenImage(image);
        GraphicSource = bitmap;
        // These are the BitmapImage Width and Height in device-independent units, not pixel
        // counts.
        GraphicHeight = bitmap.Height;
        GraphicWidth = bitmap.Width;
    }

    public override void Refresh()
    {
        // Base state is refreshed before a nested view model source. Reset below runs in the
        // opposite order.
        base.Refresh();
        RefreshImage();
    }

    private void RefreshImage()
    {
        if (GraphicSource is ViewModelBase vmGraphic)
            vmGraphic.Refresh();
    }

    public override void RefreshPresenter()
    {
    }

    public override void Reset()
    {
        ResetImage();
        base.Reset();
    }

    private void ResetImage()
    {
        if (GraphicSource is ViewModelBase vmGraphic)
            vmGraphic.Reset();
    }
}
