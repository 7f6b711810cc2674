/*
 * Rack-dependent filtering for Scalance switches. Two methods drop one specific power supply
 * article from a catalog list unless a flag property on the rack is truthy. The remaining methods
 * test the rack against single article groups, whose names do not always mirror the method names:
 * IsScalanceXr522 uses ScalanceXR502x_52x, and IsScalanceXr5268C uses XR526-8C.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Helper;

internal static class FilterHelperScalance
{
    /// <summary>
    /// FilterOut PSU 100E EU with PROFINET V2.3 option according to rack selection
    /// </summary>
    public static IEnumerable<CatalogItem> FilterOutPsu100E(IProductService productService, IEnumerable<CatalogItem> catalogList, string rackMlfb)
    {
        // Only a truthy ScalanceWithDC54V value on the rack keeps the article; otherwise that
        // single MLFB is removed from the list.
        var scalanceWithDc54V = productService.GetPropertyValueById(rackMlfb, "ScalanceWithDC54V", false).IsTruthy();

        if (!scalanceWithDc54V)
        {
            // The Where is deferred, so the exclusion runs when the caller enumerates the result.
            // Matching is an exact, case-sensitive MLFB comparison.
            catalogList = catalogList.Where(item =>
                !item.Mlfb.Equals("6EP3344-0SB00-0AY0"));
        }
        return catalogList;
    }

    /// <summary>
    /// FilterOut PSU R9230 PoE with "PSU R9230 PROFINET V2.3" option according to rack selection
    /// </summary>
    public static IEnumerable<CatalogItem> FilterOutPsuR9230Poe(IProductService productService, IEnumerable<CatalogItem> catalogList, string rackMlfb)
    {
        // Same pattern as FilterOutPsu100E, gated by ScalanceWithPsuR9230POE and removing the
        // R9230 PoE article.
        var scalanceWithPsuR9230Poe = productService.GetPropertyValueById(rackMlfb, "ScalanceWithPsuR9230POE", false).IsTruthy();

        if (!scalanceWithPsuR9230Poe)
        {
            catalogList = catalogList.Where(item =>
                !item.Mlfb.Equals("6GK5923-0PS00-2RA3"));
        }

        return catalogList;
    }

    public static bool IsScalanceXr326Switch(string rackMlfb, IProductService productService)
    {
        // Each predicate is a single group lookup on the rack MLFB.
        return productService.IsMemberOfArticleGroup(rackMlfb, "ScalanceXR326");
    }

    public static bool IsScalanceXr324Switch(string rackMlfb, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(rackMlfb, "ScalanceXR324");
    }

    public static bool IsScalanceXr322Switch(string rackMlfb, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(rackMlfb, "ScalanceXR322");
    }

    public static bool IsScalanceXr302(string rackMlfb, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(rackMlfb, "ScalanceXR302");
    }

    public static bool IsScalanceXr522(string rackMlfb, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(rackMlfb, "ScalanceXR502x_52x");
    }

    public static bool IsScalanceXr526(string rackMlfb, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(rackMlfb, "ScalanceXR526x");
    }

    public static bool IsScalanceXr524(string rackMlfb, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(rackMlfb, "Scalance_XR524");
    }

    public static bool IsScalanceXr5268C(string rackMlfb, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(rackMlfb, "XR526-8C");
    }
}
