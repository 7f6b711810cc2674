namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter;

/// <summary>
/// The RTLS article groups of an article: gateways and transponders are put in groups named "Rtls..." whose last
/// letter tells the kind ('g' gateway, 't' transponder); the two catch-all groups fit every gateway or transponder.
/// </summary>
public partial class SimaticRtlsAccessoryCatalogFilter
{
    private static class ArticleGroup
    {
        public const string RtlsAllGateways = "RtlsAllGateways";
        public const string RtlsAllTransponder = "RtlsAllTransponder";
    }

    private IEnumerable<string> RtlsGroupNames(string mlfb)
    {
        return string.IsNullOrEmpty(mlfb)
            ? Enumerable.Empty<string>()
            : _productService.GetArticleGroupNames(mlfb).Where(group => group.StartsWith("Rtls", StringComparison.OrdinalIgnoreCase));
    }
}
