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
using AreaPropertyKeys = Cyravex.Base.SelectionTool.Services.AreaPropertyKeys;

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
    private IEnumerable<GraphicBaseViewModel> _networkComponents;
    private IEnumerable<IGraphicPresenterArea> _actionFields;
    private double _horizontalOffset;
    private double _verticalOffset;

    /// <summary>Plug types drawn larger than the RJ45 default (the sizes that the pre-calculated layout gives them).</summary>
    private static readonly HashSet<string> BigPlugTypes = new()
    {
        "PlugType_IE_LC_Port", "PlugType_PB_RS485", "PlugType_IE_SC_RJ_POF", "PlugType_IE_SC_RJ_POF_PRO",
        "PlugType_PB_BFOC_PL", "PlugType_PB_BFOC"
    };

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
        protected internal set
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
    public IEnumerable<GraphicBaseViewModel> NetworkComponents
    {
        get => _networkComponents;
        protected set
        {
            _networkComponents = value;
            RaisePropertyChanged(nameof(NetworkComponents));
        }
    }

    /// <summary>The action fields of the area: those set by the area, else its action-field sub areas.</summary>
    public virtual IEnumerable<IGraphicPresenterArea> ActionFields
    {
        get => _actionFields ?? SubImageAreas.OfType<ActionFieldAreaViewModel>();
        protected set
        {
            _actionFields = value?.ToList();
            RaisePropertyChanged(nameof(ActionFields));
        }
    }

    /// <summary>Distance of the area from the left edge of its parent area.</summary>
    public double HorizontalOffset
    {
        get => _horizontalOffset;
        set
        {
            _horizontalOffset = value;
            RaisePropertyChanged(nameof(HorizontalOffset));
        }
    }

    /// <summary>Distance of the area from the top edge of its parent area.</summary>
    public double VerticalOffset
    {
        get => _verticalOffset;
        set
        {
            _verticalOffset = value;
            RaisePropertyChanged(nameof(VerticalOffset));
        }
    }

    /// <summary>How the area lies in its parent's template area (its Orientation property).</summary>
    public AreaOrientations GraphicOrientation { get; set; }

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

    /// <summary>
    /// The network types the image type shows: those the meta info names, else the 24 V types for the 24 V views and the
    /// logical and physical bus types for all others.
    /// </summary>
    protected IEnumerable<string> GetNetworkTypesForImageType(ImageTypes imageType)
    {
        if (GraphicMetaInfo.SupportedNetworkTypes != null)
        {
            return GraphicMetaInfo.SupportedNetworkTypes;
        }

        return imageType is ImageTypes.NetworkDc24 or ImageTypes.Dc24Volt
            ? Business.SelectionTool.Model.Network.NetworkTypes.Dc24VoltTypes
            : Business.SelectionTool.Model.Network.NetworkTypes.LogicalPhysicalTypes;
    }

    /// <summary>True for a port whose plug is drawn larger than an RJ45 port.</summary>
    protected static bool IsBigPort(Cyravex.Graph.GraphElement item)
    {
        return item is Business.SelectionTool.Model.Network.Port port && port.PlugTypeGroup != null && BigPlugTypes.Contains(port.PlugTypeGroup);
    }

    /// <summary>
    /// The template areas (grouped by area name) that are assigned to the identifier of a sub id.
    /// </summary>
    private List<IGrouping<string, GraphicAreaProperty>> GetAssignedAreas(string subId, ICollection<string> usedAreas)
    {
        if (GraphicService == null || string.IsNullOrEmpty(GraphicTemplateId) || string.IsNullOrEmpty(subId))
        {
            return new List<IGrouping<string, GraphicAreaProperty>>();
        }

        return GraphicService.GetGraphicAreaProperties(GraphicTemplateId)
            .GroupBy(property => property.AreaName)
            .Where(area => !usedAreas.Contains(area.Key) && GraphicService.GetGraphicAreaAssignments(area.Key).Contains(subId))
            .ToList();
    }

    /// <summary>The sub ids that no area of this graphic's template takes: they are not drawn.</summary>
    protected IEnumerable<IdentifierComposite> CalculateRemovableSubIds(IdentifierComposite identifier)
    {
        var usedAreas = new List<string>();
        var removable = new List<IdentifierComposite>();
        foreach (var subId in identifier.SubIds)
        {
            var area = GetAssignedAreas(subId.Id, usedAreas).FirstOrDefault();
            if (area == null)
            {
                removable.Add(subId);
                continue;
            }

            usedAreas.Add(area.Key);
        }

        return removable;
    }

    /// <summary>
    /// Places each sub area (built from the sub ids that are not removable, in their order) in the template area
    /// assigned to its id: offsets and size from the area's properties, orientation from its Orientation property.
    /// </summary>
    protected void CalculateGraphicAreas(IdentifierComposite identifier, IEnumerable<GraphicBaseViewModel> subAreas)
    {
        var usedAreas = new List<string>();
        var removable = CalculateRemovableSubIds(identifier).ToList();
        var placedSubIds = identifier.SubIds.Except(removable).ToList();
        var areas = subAreas.ToList();
        for (var i = 0; i < placedSubIds.Count && i < areas.Count; i++)
        {
            var area = GetAssignedAreas(placedSubIds[i].Id, usedAreas).FirstOrDefault();
            if (area == null)
            {
                continue;
            }

            usedAreas.Add(area.Key);
            var properties = area.ToList();
            Helper.GraphicVisualizationHelper.SetStandardImageProperties(properties, this, areas[i]);
            var orientation = properties.FirstOrDefault(property => property.PropertyEnum == AreaPropertyKeys.Orientation);
            if (orientation != null && Enum.TryParse(orientation.Value, out AreaOrientations areaOrientation))
            {
                areas[i].GraphicOrientation = areaOrientation;
            }
        }
    }

    /// <summary>The image of a web graphic: the bytes of the file its source names (null when there is none).</summary>
    protected static object GetWebImage(string source, double resolution)
    {
        if (string.IsNullOrEmpty(source) || !System.IO.File.Exists(source))
        {
            return null;
        }

        return System.IO.File.ReadAllBytes(source);
    }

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
