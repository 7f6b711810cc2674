/*
 * Removes catalog items whose Id matches one of the switch's ExcludeSFP property values, compared
 * as strings; without a switch MLFB, the list is returned unchanged.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Helper;

public static class FilterHelperSfp
{
    public static IEnumerable<CatalogItem> FilterExcludedSfp(string switchMlfb, IEnumerable<CatalogItem> catalogItems, IProductService productService)
    {
        if (string.IsNullOrEmpty(switchMlfb))
        {
            return catalogItems;
        }

        var excludedSfp = productService.GetArticlePropertyValues(switchMlfb, "ExcludeSFP").Select(x => x.AsString());

        return catalogItems.Where(x => !excludedSfp.Contains(x.Id));

    }
}
