// GraphicBaseViewModel: the base of the graphic areas (image, rack, article, port, network interface, action field,
// device): its graphic source from the graphic service, size, sub areas and network components. Written from its
// subclasses and callers (missing from the first commit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Graphics;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

public abstract class GraphicBaseViewModel : ViewModelBase, IGraphicPresenterArea, IImageWithId
{
    /// <summary>Margin around ports and network interfaces, scaled by the graphic's scale.</summary>
    public static readonly Margin PortAndNetworkInterfaceMargin = new(2, 2, 2, 2);

    private object _graphicSource;
    private double? _graphicHeight;
    private double? _graphicWidth;
    private bool _hasImage;
    private ObservableCollection<IGraphicPresenterArea> _subImageAreas = new();
    private IEnumerable _networkComponents;

    protected GraphicBaseViewModel(GraphicMetaInfos graphicMetaInfo, bool isWebGraphic = false)
    {
        GraphicMetaInfo = graphicMetaInfo ?? throw new ArgumentNullException(nameof(graphicMetaInfo));
        IsWebGraphic = isWebGraphic;
        ImageType = graphicMetaInfo.ImageType;
        GraphicScaleFactor = graphicMetaInfo.Scale;
    }

    public GraphicMetaInfos GraphicMetaInfo { get; }

    public bool IsWebGraphic { get; }

    public ImageTypes ImageType { get; protected set; }

    public IGraphicService GraphicService => GraphicMetaInfo.GraphicService;

    public IProductService ProductService => GraphicMetaInfo.ProductService;

    public ISolutionGraph SolutionGraph => GraphicMetaInfo.SolutionGraph;

    /// <summary>The template of the loaded graphic; its areas place the sub areas.</summary>
    public string GraphicTemplateId { get; protected set; }

    public double GraphicScaleFactor { get; protected set; }

    public double ResizeCoefficient { get; protected set; } = 1;

    public object GraphicSource
    {
        get => _graphicSource;
        protected set
        {
            _graphicSource = value;
            RaisePropertyChanged(nameof(GraphicSource));
        }
    }

    public double? GraphicHeight
    {
        get => _graphicHeight;
        set
        {
            _graphicHeight = value;
            RaisePropertyChanged(nameof(GraphicHeight));
        }
    }

    public double? GraphicWidth
    {
        get => _graphicWidth;
        set
        {
            _graphicWidth = value;
            RaisePropertyChanged(nameof(GraphicWidth));
        }
    }

    public bool HasImage
    {
        get => _hasImage;
        set
        {
            _hasImage = value;
            RaisePropertyChanged(nameof(HasImage));
        }
    }

    public bool IsEmptyGraphic { get; protected set; }

    public RenderedGraphicProperties GraphicProperties { get; protected set; }

    public ObservableCollection<IGraphicPresenterArea> SubImageAreas
    {
        get => _subImageAreas;
        protected set
        {
            _subImageAreas = value ?? new ObservableCollection<IGraphicPresenterArea>();
            RaisePropertyChanged(nameof(SubImageAreas));
        }
    }

    /// <summary>Ports or network interfaces drawn on the area (null when it has none).</summary>
    public IEnumerable NetworkComponents
    {
        get => _networkComponents;
        protected set
        {
            _networkComponents = value;
            RaisePropertyChanged(nameof(NetworkComponents));
        }
    }

    public virtual IEnumerable<IGraphicPresenterArea> ActionFields => SubImageAreas.OfType<ActionFieldAreaViewModel>();

    public virtual Tuple<double, double> AreaPosition => Tuple.Create(0d, 0d);

    public virtual Tuple<double, double> AreaSize => Tuple.Create(GraphicWidth ?? 0d, GraphicHeight ?? 0d);

    /// <summary>The id the rendered image is cached under: the base id and the shown identifiable's id.</summary>
    public virtual string ImageId => GetBaseImageId() + GetIdentifierId();

    public abstract object ExportImage(ImageEncoders imageEncoder = ImageEncoders.Png,
        ImageExportFormats outputFormat = ImageExportFormats.ApplicationFiles, double resolution = 96);

    public abstract void ExportImageAsync(Action<object> exportCompletedCallBack, ImageEncoders imageEncoder = ImageEncoders.Png,
        ImageExportFormats outputFormat = ImageExportFormats.ApplicationFiles, double resolution = 96);

    /// <summary>The identifiable the area shows; areas that show none (images, action fields) have null.</summary>
    public virtual IIdentifiable<string> GetIdentifiable() => null;

    /// <summary>The id of the identifiable the area shows (null for areas without one).</summary>
    public abstract string GetIdentifierId();

    public virtual IEnumerable<IGraphicPresenterArea> GetNetworkComponents()
    {
        return NetworkComponents?.OfType<IGraphicPresenterArea>() ?? Enumerable.Empty<IGraphicPresenterArea>();
    }

    public abstract void RefreshPresenter();

    /// <summary>The common start of the image ids: the image type and the scale the image is rendered with.</summary>
    protected string GetBaseImageId()
    {
        return $"{GraphicMetaInfo.ImageType}_{GraphicMetaInfo.Scale}_";
    }

    /// <summary>
    /// Loads the graphic of the identifier: the first of the preferred image types (or the meta info's type) that the
    /// graphic service knows; without one, the empty graphic of the fallback.
    /// </summary>
    protected void DefineNormalImagePresenter(string identifier, FallbackImageTypes fallbackImageType, params ImageTypes[] preferredImageTypes)
    {
        var imageTypes = preferredImageTypes is { Length: > 0 } ? preferredImageTypes : new[] { GraphicMetaInfo.ImageType };
        if (GraphicService != null && !string.IsNullOrEmpty(identifier))
        {
            foreach (var imageType in imageTypes)
            {
                var properties = GraphicService.GetGraphicProperties(identifier, imageType);
                if (properties == null || (string.IsNullOrEmpty(properties.Path) && properties.GraphicStream == null)) continue;

                ApplyGraphic(properties);
                ImageType = imageType;
                IsEmptyGraphic = false;
                return;
            }
        }

        DefineEmptyImagePresenter(fallbackImageType);
    }

    /// <summary>Shows the placeholder graphic of the fallback kind; with none, the area has no image.</summary>
    protected void DefineEmptyImagePresenter(FallbackImageTypes fallbackImageType = FallbackImageTypes.None)
    {
        IsEmptyGraphic = true;
        var properties = fallbackImageType == FallbackImageTypes.None ? null : GraphicService?.GetEmptyGraphicInfo(fallbackImageType);
        if (properties == null)
        {
            GraphicSource = null;
            GraphicTemplateId = null;
            GraphicProperties = null;
            HasImage = false;
            return;
        }

        ApplyGraphic(properties);
    }

    private void ApplyGraphic(GraphicProperties properties)
    {
        GraphicSource = GraphicService.GetFilteredGraphic(properties);
        GraphicTemplateId = properties.TemplateId;
        if (properties.ScaleFactor > 0) GraphicScaleFactor = properties.ScaleFactor;
        GraphicProperties = new RenderedGraphicProperties { GraphicPath = GraphicService.GetFilteredGraphicFullPath(properties) };
        HasImage = GraphicSource != null;
    }

    /// <summary>Drops the graphic and the sub areas before the area is built again.</summary>
    protected void ResetPresenter()
    {
        foreach (var area in SubImageAreas) area.Dispose();
        SubImageAreas = new ObservableCollection<IGraphicPresenterArea>();
        NetworkComponents = null;
        GraphicSource = null;
        GraphicTemplateId = null;
        GraphicProperties = null;
        HasImage = false;
    }

    /// <summary>Scales the sub areas' widths with this area.</summary>
    public virtual void ResizeSubImageAreas()
    {
        foreach (var area in SubImageAreas.OfType<GraphicBaseViewModel>())
        {
            area.ResizeSubImageAreas();
        }
    }

    /// <summary>Scales the ports and network interfaces of the sub areas.</summary>
    internal virtual void ResizeNetworkComponents(double resizeCoefficient)
    {
        ResizeCoefficient = resizeCoefficient;
        foreach (var area in SubImageAreas.OfType<GraphicBaseViewModel>())
        {
            area.ResizeNetworkComponents(resizeCoefficient);
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        foreach (var area in SubImageAreas.OfType<ViewModelBase>()) area.Refresh();
    }

    public override void Dispose()
    {
        foreach (var area in SubImageAreas) area.Dispose();
        SubImageAreas.Clear();
        base.Dispose();
    }
}
