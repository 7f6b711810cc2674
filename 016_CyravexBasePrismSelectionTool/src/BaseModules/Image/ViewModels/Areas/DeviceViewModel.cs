/*
 * Builds the view model that draws one device, device type or device family, choosing the image
 * and the nested rack and article areas from the graphic's image type. A Device goes through
 * DefineDeviceImagePresenter, which branches into plain device images, the MDC or station layout
 * built from racks and modules, or a network layout of network-compatible articles. Network
 * layouts then attach interfaces or ports to each article area, compute a resize coefficient from
 * the tallest nested area, and push it down two levels of sub areas. ImageId combines a base id
 * with whichever source object is set, and adds interface, network and article ids for network
 * images.
 */
using Cyravex.Windows.Controls.Image;
using Cyravex.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Graphics;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections.Generic;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

public class DeviceViewModel : GraphicBaseViewModel
{
    #region private Member

    /// <summary>
    /// Exactly one of these three source fields is set by a constructor; ImageId and
    /// RefreshPresenter test them to decide what is drawn.
    /// </summary>
    private Device _device;
    private DeviceFamily _deviceFamily;
    private DeviceType _deviceType;
    /// <summary>
    /// Defaults to a 20 gap in vertical stacking; DefineMdcImage may replace both values from the
    /// graphic template, and DefineNetworkViewImage forces 0 and Horizontal.
    /// </summary>
    private double _rackDistance = 20;
    private AreaOrientations _rackOrientation = AreaOrientations.Vertical;
    #endregion
    public DeviceViewModel(DeviceType deviceType, GraphicMetaInfos graphicMetaInfos, bool isWebGraphic = false) :
        base(graphicMetaInfos, isWebGraphic)
    {
        // A null device type still yields a valid presenter, using the empty image with the
        // device-view fallback.
        _deviceType = deviceType;

        // The product type is the image key, filtered to the graphic's own image type.
        if (_deviceType != null)
            DefineNormalImagePresenter(_deviceType.ProductType, FallbackImageTypes.DeviceView,
                new[] { GraphicMetaInfo.ImageType });
        else
            DefineEmptyImagePresenter(FallbackImageTypes.DeviceView);
    }

    public DeviceViewModel(DeviceFamily deviceFamily, GraphicMetaInfos graphicMetaInfos, bool isWebGraphic = false) :
        base(graphicMetaInfos, isWebGraphic)
    {
        _deviceFamily = deviceFamily;

        // A family is keyed by its name rather than a product type.
        if (_deviceFamily != null)
            DefineNormalImagePresenter(_deviceFamily.Name, FallbackImageTypes.DeviceView,
                new[] { GraphicMetaInfo.ImageType });
        else
            DefineEmptyImagePresenter(FallbackImageTypes.DeviceView);
    }

    public DeviceViewModel(Device device, GraphicMetaInfos graphicMetaInfos, bool isWebGraphic = false) :
        base(graphicMetaInfos, isWebGraphic)
    {
        _device = device;
        // Unlike the other constructors, the chosen image depends on ImageType, so this delegates
        // to the branching routine that also handles null.
        DefineDeviceImagePresenter(device);
    }

    public override Tuple<double, double> AreaSize
    {
        get
        {
            // A preferred size in the graphic meta info overrides whatever size the base class
            // computes.
            if (GraphicMetaInfo.PreferedSize == null)
            {
                return base.AreaSize;
            }

            var width = GraphicMetaInfo.PreferedSize.Value.Width;
            var height = GraphicMetaInfo.PreferedSize.Value.Height;
            return new Tuple<double, double>(width, height);
        }
    }

    public override string ImageId
    {
        get
        {
            // Network images of a device need a longer id, because the same device can look
            // different depending on its interfaces, networks, ports and articles.
            if (_device != null && IsNetworkImage())
            {
                return NetworkImageId();
            }

            var idPart = GetBaseImageId();

            // Checked in the order device, type, family; for example a device with DeviceTypeId
            // "Tim" gives the base id followed by "Device_Tim".
            if (_device != null)
                return idPart + "Device_" + _device.DeviceTypeId;
            if (_deviceType != null)
                return idPart + "DeviceType_" + _deviceType.ProductType;
            if (_deviceFamily != null)
                return idPart + "DeviceFamily_" + _deviceFamily.Name;

            // Reached when all three sources are null, including after Dispose.
            throw new NotImplementedException("Not specified");
        }
    }

    private bool IsNetworkImage()
    {
        var imageType = GraphicMetaInfo.ImageType;
        return imageType is ImageTypes.NetworkView or ImageTypes.ConnectionView or ImageTypes.NetworkView3
            or ImageTypes.NetworkView3HV;
    }

    private string NetworkImageId()
    {
        // Each interface, taken in article position order, appends either "id:type:portgroups" for
        // ConnectionView or "id:type_in_networkId" for the other network views.
        var sb = new StringBuilder(GetBaseImageId());
        foreach (var networkInterface in _device.GetNetworkInterfaces(SolutionGraph).OrderBy(n => n.PositionInArticle))
        {
            if (GraphicMetaInfo.ImageType == ImageTypes.ConnectionView)
            {
                var ports = SolutionGraph.GetPorts(networkInterface).OrderBy(p => p.Sort);
                var portTypes = string.Join(",", ports.Select(p => p.PlugTypeGroup));
                sb.Append($"{networkInterface.Id}:{networkInterface.NetworkType}:{portTypes}");
            }
            else
            {
                var network = SolutionGraph.GetNetwork(networkInterface);
                // A missing network leaves nothing after "_in_", so unconnected interfaces still
                // produce a stable id.
                sb.Append($"{networkInterface.Id}:{networkInterface.NetworkType}_in_{network?.Id}");
            }
        }

        var articleIds = SolutionGraph.GetArticles(_device).Select(art => art.Id);
        // Article ids are joined with no separator and follow the order returned by GetArticles.
        sb.Append($"_Device_{_device.DeviceTypeId}_{string.Join(string.Empty, articleIds)}");
        return sb.ToString();
    }

    public double RackDistance
    {
        get => _rackDistance;
        set
        {
            // Setters raise change notification unconditionally, even when the value is unchanged.
            _rackDistance = value;
            RaisePropertyChanged(nameof(RackDistance));
        }
    }

    public AreaOrientations RackOrientation
    {
        get => _rackOrientation;
        set
        {
            _rackOrientation = value;
            RaisePropertyChanged(nameof(RackOrientation));
        }
    }

    #region Helper

    /// <summary>
    /// Set last by ResizeNetworkComponents; it stays 0 unless the network layout ran.
    /// </summary>
    public double ResizeCoefficient { get; private set; }

    /// <summary>
    ///     Adds network interfaces to the connection area(s).
    ///     <br />
    ///     <b> Attention: This function must always be called after the slot arangements! </b>
    /// </summary>
    /// <param name="articleAreas"></param>
    /// <param name="networkTypes"></param>
    private void AddNetworkInterfaces(IEnumerable<ArticleViewModel> articleAreas, IEnumerable<string> networkTypes)
    {
        foreach (var articleArea in articleAreas)
        {
            // Only interfaces whose network type is in the given set are kept, sorted by position
            // so they draw in article order.
            var networkInterfaces = articleArea.Article.GetNetworkInterfaces(GraphicMetaInfo.SolutionGraph)
                .Where(ni => networkTypes.Contains(ni.NetworkType))
                .OrderBy(ni => ni.PositionInArticle);
            articleArea.AddNetworkInterfaces(networkInterfaces);
        }
    }

    private void AddRacksSubAreasWithNetworkInterfaceArticles(IEnumerable<Rack> racks)
    {
        // Creates the collection only when none exists, so racks are appended after any existing
        // areas.
        if (SubImageAreas == null)
        {
            SubImageAreas = new ObservableCollection<IGraphicPresenterArea>();
        }

        foreach (var rack in racks)
        {
            // Racks with no NetworkInterface children are skipped entirely; the given order is
            // kept for the rest.
            if (SolutionGraph.GetChildren<NetworkInterface>(rack).Any())
            {
                SubImageAreas.Add(new RackViewModel(rack, GraphicMetaInfo, IsWebGraphic));
            }
        }
    }

    private void CalculateSlotsNetworkComponentsArea(IEnumerable<ArticleViewModel> articleAreas)
    {
        // The image type chooses which network types an article shows: NetworkView3 uses the DC 24
        // V types, NetworkView and NetworkView3HV the logical and physical types.
        switch (ImageType)
        {
            case ImageTypes.NetworkView3:
                AddNetworkInterfaces(articleAreas, NetworkTypes.Dc24VoltTypes);
                break;

            case ImageTypes.NetworkView:
            case ImageTypes.NetworkView3HV:
                AddNetworkInterfaces(articleAreas, NetworkTypes.LogicalPhysicalTypes);
                break;

            // The connection view works with ports instead of whole interfaces, keeping only ports
            // whose interface is of a logical or physical type.
            case ImageTypes.ConnectionView:
                var articlesWithoutNetworkInterfaces = new List<ArticleViewModel>();
                foreach (var article in articleAreas)
                {
                    var ports = article.Article.GetPorts(GraphicMetaInfo.SolutionGraph)
                        .Where(port => NetworkTypes.LogicalPhysicalTypes.Contains(port.NetworkInterface.NetworkType))
                        .ToList();

                    // Articles with no matching port are collected instead of receiving ports.
                    if (!ports.Any())
                        articlesWithoutNetworkInterfaces.Add(article);
                    else
                        article.AddPorts(ports);
                }

                var subImageAreas = SubImageAreas.ToList();
                subImageAreas.Remove(articlesWithoutNetworkInterfaces);
                // The sub areas are reassigned as a new collection instead of being edited in
                // place.
                SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(subImageAreas);
                break;
        }
    }

    private void DefineDeviceImagePresenter(Device device)
    {
        // A null device falls back to the empty presenter, so callers never need their own null
        // check.
        if (device == null)
        {
            DefineEmptyImagePresenter(FallbackImageTypes.DeviceView);
            return;
        }

        switch (ImageType)
        {
            case ImageTypes.DeviceView:
                DefineNormalImagePresenter(device.ProductType, FallbackImageTypes.DeviceView,
                    new[] { ImageTypes.DeviceView });
                break;

            case ImageTypes.DetailView:
                DefineNormalImagePresenter(device.ProductType, FallbackImageTypes.DeviceView,
                    new[] { ImageTypes.DetailView });
                break;

            case ImageTypes.MdcView:
            case ImageTypes.StationConfigurationView:
                // The MDC and station layouts walk the solution graph, so they fail early with a
                // presenter exception when it is missing.
                if (SolutionGraph == null)
                {
                    throw new GraphicPresenterException("solution graph is not set.");
                }

                DefineMdcImage(device);
                break;

            case ImageTypes.NetworkView:
            case ImageTypes.ConnectionView:
            case ImageTypes.NetworkView3:
            case ImageTypes.NetworkView3HV:
            {
                // The last argument is true only for NetworkView3.
                var networkTypes = GetNetworkTypesForImageType(ImageType);
                var networkCompatibleArticles = GraphicMetaInfo.SolutionGraph.GetNetworkCompatibleArticles(device,
                    GraphicMetaInfo.ProductService, networkTypes, ImageType == ImageTypes.NetworkView3).ToList();
                if (networkCompatibleArticles.Any())
                {
                    // Stored on the meta info before DefineNetworkViewImage runs, because that
                    // method reads the list from there.
                    GraphicMetaInfo.NetworkCompatibleArticles = networkCompatibleArticles;
                    DefineNetworkViewImage(device);
                }
                else
                {
                    // With no compatible article, the graphic collapses to zero size instead of
                    // drawing an empty frame.
                    GraphicWidth = 0;
                    GraphicHeight = 0;
                }

                break;
            }
        }
    }

    private void DefineMdcImage(Device device)
    {
        if (device == null)
        {
            return;
        }

        // Here the device type id, not the product type, selects the image, with the category
        // fallback.
        DefineNormalImagePresenter(device.DeviceTypeId, FallbackImageTypes.Category, new[] { ImageTypes.MdcView });

        if (!string.IsNullOrEmpty(GraphicTemplateId))
        {
            // Area properties are grouped by area name; only the first group whose area type is
            // DefinedDistanceGroup is read, because the loop breaks after it.
            var areaProperties = GraphicService.GetGraphicAreaProperties(GraphicTemplateId);
            var areaGroups = areaProperties.GroupBy(item => item.AreaName);
            foreach (var areaGroup in areaGroups)
            {
                if (GraphicService.GetGraphicAreaType(areaGroup.Key) != AreaTypes.DefinedDistanceGroup) continue;
                {
                    var areaPropertyDistance = areaGroup.FirstOrDefault(item => item.PropertyEnum == AreaPropertyKeys.Distance);
                    if (areaPropertyDistance != null)
                    {
                        // Parsed with the invariant culture, so a value such as "12.5" gives 12.5
                        // whatever the machine locale.
                        RackDistance = Convert.ToDouble(areaPropertyDistance.Value, CultureInfo.InvariantCulture);
                    }

                    var areaPropertyGroupOrientation = areaGroup.FirstOrDefault(item => item.PropertyEnum == AreaPropertyKeys.GroupOrientation);
                    if (areaPropertyGroupOrientation != null)
                    {
                        // Enum.Parse throws when the stored text matches no AreaOrientations
                        // member.
                        RackOrientation = (AreaOrientations) Enum.Parse(typeof(AreaOrientations),
                            areaPropertyGroupOrientation.Value);
                    }

                    break;
                }
            }
        }

        // Replaces any earlier sub areas with one RackViewModel per unplugged rack.
        var racks = device.GetArticlesUnplugged<Rack>(SolutionGraph).Select(rack => new RackViewModel(rack, GraphicMetaInfo)).ToList();
        SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(racks);

        if (GraphicMetaInfo.IncludeDirectlyPluggedModules)
        {
            // Directly plugged modules are appended after the racks only when the meta info asks
            // for them.
            var modules = device.GetArticlesUnplugged<Module>(SolutionGraph).Select(module =>
                new ArticleViewModel(module, GraphicMetaInfo, this, GraphicMetaInfo.ImageType)
            );

            SubImageAreas.AddRange(modules);
        }
    }

    /// <summary>
    ///     Defines the: Network, Panel
    /// </summary>
    /// <param name="device"></param>
    private void DefineNetworkViewImage(Device device)
    {
        if (device == null)
        {
            return;
        }

        // Force the racks next to each other
        RackDistance = 0;
        RackOrientation = AreaOrientations.Horizontal;

        // Articles outside the racks are the compatible articles left after removing every child
        // of a rack and the racks themselves.
        var racks = device.GetArticlesUnplugged<Rack>(SolutionGraph).ToList();

        var articlesInRacks = racks.SelectMany(r => SolutionGraph.GetChildren<Article>(r));

        var articlesOutsideOfRacks = GraphicMetaInfo.NetworkCompatibleArticles
            .Except(articlesInRacks)
            .Except(racks);

        // The rack layout is used only when racks exist, nothing compatible lies outside them and
        // the device type is not "ExtensionUnit"; otherwise every compatible article gets its own
        // area.
        if (OnlyRacksContainComponents(device, racks, articlesOutsideOfRacks))
        {
            // Racks are sorted by their position in the solution graph so they draw left to right
            // in that order.
            var orderedRacks = racks.OrderBy(rack => rack.GetPosition(SolutionGraph)).ToList();
            AddRacksSubAreasWithNetworkInterfaceArticles(orderedRacks);
        }
        else
        {
            var networkInterfaceComponents = GraphicMetaInfo.NetworkCompatibleArticles
                .Select(article =>
                    new ArticleViewModel(article, GraphicMetaInfo, null, GetImageTypesForArticle(article), IsWebGraphic)
                ).ToList();
            networkInterfaceComponents = GraphicVisualizationHelper.RepostioningArticles(ImageType, networkInterfaceComponents).ToList();
            SubImageAreas = new ObservableCollection<IGraphicPresenterArea>(networkInterfaceComponents);

            // Interfaces and ports are attached only after RepostioningArticles has placed the
            // areas, as AddNetworkInterfaces requires.
            CalculateSlotsNetworkComponentsArea(SubImageAreas.OfType<ArticleViewModel>());
        }

        // The coefficient is the tallest nested height measured against the fixed height of 100
        // set next.
        var resizeCoefficient = GetResizeCoefficient();
        ResizeNetworkComponents(resizeCoefficient);
        GraphicHeight = 100;
    }

    private static bool OnlyRacksContainComponents(Device device, List<Rack> racks, IEnumerable<Article> articlesOutsideOfRacks)
    {
        // For example a device with two racks and one compatible module outside them returns
        // false.
        return racks.Any()
               && !articlesOutsideOfRacks.Any()
               && device.DeviceTypeId != "ExtensionUnit";
    }

    public override void Dispose()
    {
        base.Dispose();

        // Clearing the sources after base disposal means ImageId afterwards finds none and throws.
        _deviceType = null;
        _deviceFamily = null;
        _device = null;
    }

    public override object ExportImage(ImageEncoders imageEncoder = ImageEncoders.PNG,
        ImageExportFormats outputFormat = ImageExportFormats.RAW, double resolution = 96)
    {
        try
        {
            // Lazy rendering is used for both synchronous and asynchronous export.
            var exportOptions = new GraphicExportOptions
                { Encoder = imageEncoder, Format = outputFormat, Resolution = resolution, RenderMode = RenderModes.Lazy };
            var exportImage = GraphicExportHelper.GetExportImage<Views.DeviceGraphicView>(this, ImageId, exportOptions);
            return exportImage;
        }
        catch (Exception ex)
        {
            // Any failure is logged wrapped in a presenter exception, and null is returned in
            // place of an image.
            GLog.Error(this, new GraphicPresenterException("Graphic export failed. For more information see at inner exception.", ex));
            return null;
        }
    }

    public override void ExportImageAsync(Action<object> exportCompletedCallBack,
        ImageEncoders imageEncoder = ImageEncoders.PNG, ImageExportFormats outputFormat = ImageExportFormats.RAW,
        double resolution = 96)
    {
        try
        {
            var exportOptions = new GraphicExportOptions
                { Encoder = imageEncoder, Format = outputFormat, Resolution = resolution, RenderMode = RenderModes.Lazy };
            // The callback is called only by the export helper; when an exception is caught here,
            // this method does not call it.
            GraphicExportHelper.GetExportImageAsync<Views.DeviceGraphicView>(this, ImageId, exportCompletedCallBack,
                exportOptions);
        }
        catch (Exception ex)
        {
            GLog.Error(this,
                new GraphicPresenterException("Graphic export failed. For more information see at inner exception.",
                    ex));
        }
    }

    public override IIdentifiable<string> GetIdentifiable()
    {
        throw new NotImplementedException();
    }

    public override string GetIdentifierId()
    {
        // Device graphics report no identifier id.
        return null;
    }

    private ImageTypes GetImageTypesForArticle(Article article)
    {
        var articleGroupNames = ProductService.GetArticleGroupNames(article.Mlfb);
        // The device of the article decides the image type, alongside its article group names.
        var device = article.GetDevice(SolutionGraph);

        // MdcView is returned for power supplies and panels only in a network image, but for the
        // remote terminal unit group or the listed device type ids in any image type.
        if (IsNetworkImageType(GraphicMetaInfo.ImageType) &&
            (DeviceTypes.PowerSupplies.All.Contains(device.DeviceTypeId) ||
             DeviceTypes.Panel.All.Contains(device.DeviceTypeId)) ||
            (ProductService.IsMemberOfArticleGroup(article.Mlfb, "RemoteTerminalUnit") ||
             device.DeviceTypeId == "NetworkSecurity" ||
             device.DeviceTypeId == "RemoteNetworksDevice" ||
             device.DeviceTypeId == "Tim" ||
             device.DeviceTypeId == "CloudConnect7" ||
             device.DeviceTypeId == "Industrial_IoT_Gateways_Devices" ||
             device.DeviceTypeId == "SimaticRtlsGateway"))
        {
            return ImageTypes.MdcView;
        }

        // Switches and the listed IWLAN and plant-configuration types keep the presenter's own
        // image type, so they show their network detail.
        if (articleGroupNames.Contains("Switch") ||
            device.DeviceTypeId == "IWLAN" ||
            device.DeviceTypeId == "IWLAN_DistanceCalculator" ||
            device.DeviceTypeId == "Anlagenkonfiguration")
        {
            return GraphicMetaInfo.ImageType;
        }

        return ImageTypes.DeviceView;
    }

    public override IEnumerable<IGraphicPresenterArea> GetNetworkComponents()
    {
        return NetworkComponentsRecursive(this);
    }

    private double GetResizeCoefficient()
    {
        // Starts at 0, so with no sub areas the coefficient is 0.
        var maxAreaHeight = 0.0;
        foreach (var subAreaType in SubImageAreas)
        {
            maxAreaHeight = Math.Max(maxAreaHeight, subAreaType.AreaSize.Item2);
            // Each sub area's own height is compared with the heights of its children as measured
            // by GetSubSubImageAreaHeight; for example a largest height of 150 yields 1.5.
            maxAreaHeight = subAreaType.SubImageAreas.Select(GetSubSubImageAreaHeight)
                .Concat(new[] { maxAreaHeight }).Max();
        }

        return maxAreaHeight / 100.0;
    }

    private double GetSubSubImageAreaHeight(IGraphicPresenterArea subSubImageArea)
    {
        // Uses each child's bottom edge, its Y position plus height; a child at Y 40 with height
        // 70 reaches 110, which beats an own height of 90.
        return subSubImageArea.SubImageAreas.Select(child => child.AreaPosition.Item2 + child.AreaSize.Item2)
            .Concat(new[] { subSubImageArea.AreaSize.Item2 }).Max();
    }

    private static bool IsNetworkImageType(ImageTypes imageType)
    {
        return imageType == ImageTypes.NetworkView3 ||
               imageType == ImageTypes.NetworkView ||
               imageType == ImageTypes.ConnectionView ||
               imageType == ImageTypes.NetworkView3HV;
    }

    private IEnumerable<IGraphicPresenterArea> NetworkComponentsRecursive(GraphicBaseViewModel graphicPresenter)
    {
        // Collects the presenter's own components first, then descends depth-first, so parents
        // come before their sub areas.
        var networkComponents = new List<IGraphicPresenterArea>();
        if (graphicPresenter.NetworkComponents != null)
        {
            networkComponents.AddRange(graphicPresenter.NetworkComponents);
        }

        if (graphicPresenter.SubImageAreas == null)
        {
            return networkComponents;
        }

        // Only sub areas that are GraphicBaseViewModel are descended; other area kinds are
        // skipped.
        foreach (var subImageArea in graphicPresenter.SubImageAreas.OfType<GraphicBaseViewModel>())
        {
            networkComponents.AddRange(NetworkComponentsRecursive(subImageArea));
        }

        return networkComponents;
    }

    public override void RefreshPresenter()
    {
        // Clears the presenter before rebuilding it from whichever source field is set, checked as
        // family, then type, then device.
        ResetPresenter();

        if (_deviceFamily != null)
        {
            DefineNormalImagePresenter(_deviceFamily.Name, FallbackImageTypes.DeviceView);
        }
        else if (_deviceType != null)
        {
            DefineNormalImagePresenter(_deviceType.ProductType, FallbackImageTypes.DeviceView);
        }
        else if (_device != null)
        {
            DefineDeviceImagePresenter(_device);
        }
        else
        {
            DefineEmptyImagePresenter(FallbackImageTypes.DeviceView);
        }
    }

    internal override void ResizeNetworkComponents(double resizeCoefficient)
    {
        // The coefficient reaches exactly two levels below this view model; deeper areas rely on
        // the level-two view models passing it on.
        foreach (var subImageArea in SubImageAreas)
        {
            (subImageArea as GraphicBaseViewModel)?.ResizeNetworkComponents(resizeCoefficient);

            foreach (var subSubImageArea in subImageArea.SubImageAreas)
            {
                (subSubImageArea as GraphicBaseViewModel)?.ResizeNetworkComponents(resizeCoefficient);
            }
        }

        // Stored after the children are resized, so it matches the last value sent down.
        ResizeCoefficient = resizeCoefficient;
    }
    #endregion
}
