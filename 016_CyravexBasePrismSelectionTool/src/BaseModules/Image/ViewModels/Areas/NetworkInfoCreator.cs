/*
 * Builds the small network marker areas that sit on a device graphic. It picks the device's child
 * articles and, depending on the image type, turns their network interfaces or their ports into
 * view models. The image type decides both what kind of marker is made and which network types
 * pass the filter. Every created marker is resized with coefficient 1 before it is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

internal class NetworkInfoCreator
{
    public IEnumerable<IGraphicPresenterArea> CreateNetworkingViewModels(GraphicMetaInfos metaInfos, Device device)
    {
        var networkTypes = GetNetworkTypes(metaInfos);

        // The list is materialized so the article query runs once, even though the interface
        // branch enumerates it again per article.
        var childrenArticles = device.GetArticlesAllWithOrderOnly<Article>(metaInfos.SolutionGraph, false).ToList();

        if (metaInfos.ImageType is ImageTypes.HighDiagnostic or ImageTypes.ClusterEmergency)
        {
            // For ClusterEmergency, only Dc24Volt-type interfaces pass. For HighDiagnostic, only
            // logical or physical types pass.
            var networkInterfaceViewModels = childrenArticles
                .SelectMany(article => GetNetworkInterfaces(metaInfos, article, networkTypes))
                .Select(
                    networkInterface =>
                        new NetworkInterfaceViewModel(networkInterface, metaInfos))
                .ToList();

            // The list is resized in place and then returned, so callers get the same
            // already-resized instances. A lazy query would create fresh, unresized ones on each
            // enumeration.
            networkInterfaceViewModels.ForEach(graph => graph.ResizeNetworkComponents(1));
            return networkInterfaceViewModels;
        }

        if (metaInfos.ImageType is ImageTypes.HighSafety)
        {
            // This branch filters on LogicalPhysicalTypes directly and not on networkTypes,
            // although GetNetworkTypes returns the same set for HighSafety.
            var portViewModels = childrenArticles
                .SelectMany(a => a.GetPorts(metaInfos.SolutionGraph))
                .Where(port => NetworkTypes.LogicalPhysicalTypes.Contains(port.NetworkInterface.NetworkType))
                .Select(p =>
                    new PortViewModel(p, metaInfos)).ToList();

            portViewModels.ForEach(graph => graph.ResizeNetworkComponents(1));
            return portViewModels;
        }

        // Image types other than the three handled here produce no markers.
        return Enumerable.Empty<IGraphicPresenterArea>();
    }

    private static IEnumerable<NetworkInterface> GetNetworkInterfaces(GraphicMetaInfos graphicMetaInfos,
        Article article, IEnumerable<string> networkTypes)
    {
        return article.GetNetworkInterfaces(graphicMetaInfos.SolutionGraph)
            .Where(n => networkTypes.Contains(n.NetworkType));
    }

    private static IEnumerable<string> GetNetworkTypes(GraphicMetaInfos metaInfos)
    {
        return metaInfos.ImageType switch
        {
            ImageTypes.HighDiagnostic or ImageTypes.HighSafety => NetworkTypes.LogicalPhysicalTypes,
            ImageTypes.ClusterEmergency => NetworkTypes.Dc24VoltTypes,
            _ => Enumerable.Empty<string>()
        };
    }
}
