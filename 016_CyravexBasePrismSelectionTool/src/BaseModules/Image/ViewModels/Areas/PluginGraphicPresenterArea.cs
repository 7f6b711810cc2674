/*
 * Presents a device graphic supplied by a plugin as a graphic area with a fixed 100 by 100 area
 * size. The constructor scales the plugin graphic to a height of 100 and fills SubImageAreas with
 * network markers from NetworkInfoCreator. NetworkComponents, ActionFields and
 * GetNetworkComponents all expose that same collection. Export renders the area through
 * PreCalculatedGraphicsControl, and the device supplies the id and identity.
 */
using Cyravex.Windows;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Cyravex.Annotations;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.Windows.Controls.Image;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

internal class PluginGraphicPresenterArea : IGraphicPresenterArea
{
    private readonly Device _device;
    public bool HasImage { get; set; } = true;

    /// <summary>
    /// This collection is filled once in the constructor. Later changes show up through every
    /// member that returns it, since they share the instance.
    /// </summary>
    public ObservableCollection<IGraphicPresenterArea> SubImageAreas { get; } = new();

    public PluginGraphicPresenterArea(Device device, PluginNetworkGraphicsInfo graphic,
        GraphicMetaInfos graphicMetaInfos)
    {
        _device = device;
        Graphic = graphic.NetworkGraphics;
        // The scale makes the height 100 units and keeps the aspect ratio. For example, a 80 by 50
        // graphic gets Scale 2, Width 160 and Height 100.
        Scale = 100 / graphic.NetworkGraphicsSize.Height;
        Width = graphic.NetworkGraphicsSize.Width * Scale;
        Height = graphic.NetworkGraphicsSize.Height * Scale;
        GraphicMetaInfo = graphicMetaInfos;

        var networks =
            new NetworkInfoCreator().CreateNetworkingViewModels(graphicMetaInfos, device);

        SubImageAreas.AddRange(networks);
    }

    public object Graphic { get; }

    public GraphicMetaInfos GraphicMetaInfo { get; }

    public double Height { get; }

    [NotNull] public IEnumerable<IGraphicPresenterArea> NetworkComponents => SubImageAreas;

    public double Scale { get; }

    public double Width { get; }

    #region IGraphicPresenter Members

    [NotNull] public IEnumerable<IGraphicPresenterArea> ActionFields => SubImageAreas;

    [NotNull]
    public Tuple<double, double> AreaPosition => Tuple.Create(0d, 0d);

    [NotNull]
    public Tuple<double, double> AreaSize => Tuple.Create(100d, 100d);

    [CanBeNull]
    public RenderedGraphicProperties GraphicProperties { get; } = null;

    [NotNull] public string ImageId => _device.Id;
    public bool IsEmptyGraphic { get; } = false;

    public void Dispose()
    {
    }

    [CanBeNull]
    public object ExportImage(ImageEncoders imageEncoder = ImageEncoders.Png,
        ImageExportFormats outputFormat = ImageExportFormats.ApplicationFiles, double resolution = 96)
    {
        try
        {
            // This is called before rendering, although the refresh itself does nothing for this
            // type.
            RefreshPresenter();

            var options = new GraphicExportOptions
                { Encoder = imageEncoder, Format = outputFormat, Resolution = resolution, RenderMode = RenderModes.Lazy};
            // Failures are logged and turned into a null result below, as in the other graphic
            // areas.
            return GraphicExportHelper.GetExportImage<PreCalculatedGraphicsControl>(this, ImageId, options);
        }
        catch (Exception e)
        {
            GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see inner exception.", e));
        }

        return null;
    }

    public void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.Png,
        ImageExportFormats outputFormat = ImageExportFormats.ApplicationFiles, double resolution = 96)
    {
    }

    [NotNull]
    public IIdentifiable<string> GetIdentifiable()
    {
        return _device;
    }

    [NotNull]
    public IEnumerable<IGraphicPresenterArea> GetNetworkComponents()
    {
        return SubImageAreas;
    }

    public void RefreshPresenter()
    {
    }

    #endregion
}
