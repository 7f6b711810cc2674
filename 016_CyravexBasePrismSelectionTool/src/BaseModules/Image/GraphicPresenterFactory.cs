// GraphicPresenterFactory: picks the graphic area view model for a shown object (written from its callers).
using System.Windows.Media;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image;

/// <summary>
/// Creates the presenter of a graphic: devices (a plug-in device with its own network graphic pre-calculated), device
/// types and families, racks, articles and slots, ready images, and everything else by its identifier.
/// </summary>
public static class GraphicPresenterFactory
{
    public static IGraphicPresenterArea GetGraphicPresenter(object source, GraphicMetaInfos graphicMetaInfos,
        bool isWebGraphic = false, GraphicBaseViewModel parentArea = null)
    {
        switch (source)
        {
            case null:
                return null;
            case Device device:
                var pluginGraphic = ServiceLocator.Current.TryGetInstance<IProductServiceDataSource>()?.GetNetworkGraphic(device);
                if (pluginGraphic != null)
                {
                    return new PreCalculatedGraphicViewModel(new PluginGraphicPresenterArea(device, pluginGraphic, graphicMetaInfos));
                }

                return new DeviceViewModel(device, graphicMetaInfos, isWebGraphic);
            case DeviceType deviceType:
                return new DeviceViewModel(deviceType, graphicMetaInfos, isWebGraphic);
            case DeviceFamily deviceFamily:
                return new DeviceViewModel(deviceFamily, graphicMetaInfos, isWebGraphic);
            case Rack rack:
                return new RackViewModel(rack, graphicMetaInfos, isWebGraphic);
            case Article article:
                return new ArticleViewModel(article, graphicMetaInfos, parentArea, isWebGraphic);
            case Slot slot:
                return new ArticleViewModel(slot, graphicMetaInfos, parentArea, isWebGraphic);
            case IdentifierComposite identifierComposite:
                return new SimpleGraphicViewModel(identifierComposite, graphicMetaInfos, isWebGraphic);
            case string identifier:
                return new SimpleGraphicViewModel(new IdentifierComposite(identifier), graphicMetaInfos, isWebGraphic);
            case ImageSource image:
                return new ImageViewModel(image, graphicMetaInfos, image.ToString(), isWebGraphic);
            default:
                return new SimpleGraphicViewModel(new IdentifierComposite(source.ToString()), graphicMetaInfos, isWebGraphic);
        }
    }

    /// <summary>The area of a rack's graphic that shows the slot (null when the graphic has none for it).</summary>
    public static IGraphicPresenterArea GetSuitableGraphicArea(Slot slot, IEnumerable<IGraphicPresenterArea> areas)
    {
        return areas?.OfType<ArticleViewModel>().FirstOrDefault(area => area.Slot == slot);
    }
}
