/*
 * Keeps accessories whose RTLS groups fit the device's main module. Folders always pass, and an
 * item passes if any of its groups is one of the module's groups or a catch-all group matching the
 * module's kind. Group names come from RtlsGroupNames, and the catch-all kinds are told apart by
 * the last letter of the module's group names.
 */
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter;

public partial class SimaticRtlsAccessoryCatalogFilter : IAccessoryCatalogFilter
{
    private readonly IProductService _productService;
    private readonly Module _deviceModule;
    private const char TransponderIdentifier = 't';
    private const char GatewayIdentifier = 'g';

    public SimaticRtlsAccessoryCatalogFilter(
        Device device,
        IProductService productService,
        ISolutionGraph solutionGraph)
    {
        _productService = productService;
        // Single throws unless exactly one module of the device is outside the Accessory group, so
        // construction fails for devices with none or several.
        _deviceModule = solutionGraph
            .GetModules(device)
            .Single(module => !_productService.IsMemberOfArticleGroup(module.Mlfb, "Accessory"));
    }
    
    public IEnumerable<CatalogItem> GetFilteredItems(
        CatalogItem parent,
        IEnumerable<CatalogItem> items)
    {
        // Built once per call as a set, so each item's groups are checked by lookup.
        var deviceRtlsGroups = RtlsGroupNames(_deviceModule.Mlfb).ToHashSet();

        return items.Where(catalogItem => catalogItem.IsFolder || RtlsGroupNames(catalogItem.Mlfb).Any(group => MatchesToDevice(deviceRtlsGroups, group)));
    }

    private static bool MatchesToDevice(ISet<string> deviceRtlsGroups, string group)
    {
        return deviceRtlsGroups.Contains(group) || MatchesToAllRtlsDevices(deviceRtlsGroups, group);
    }

    private static bool MatchesToAllRtlsDevices(ISet<string> allDeviceGroups, string groupName)
    {
        // RtlsAllGateways matches when any device group ends in 'g' ignoring case; for example,
        // "AreaG" lowercases to "areag" and qualifies.
        if (ArticleGroup.RtlsAllGateways.Equals(groupName) &&
            allDeviceGroups.Any(IsRtlsGateway))
        {
            return true;
        }

        // RtlsAllTransponder likewise needs a device group ending in 't'; any other group name
        // matches nothing here.
        if (ArticleGroup.RtlsAllTransponder.Equals(groupName))
        {
            return allDeviceGroups.Any(IsRtlsTransponder);
        }

        return false;
    }

    private static bool IsRtlsGateway(string group)
    {
        return group.ToLower().EndsWith(GatewayIdentifier);
    }

    private static bool IsRtlsTransponder(string group)
    {
        return group.ToLower().EndsWith(TransponderIdentifier);
    }
}
