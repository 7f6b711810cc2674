/*
 * Filters an accessory catalog tree by the first order-only article of a device, which is treated
 * as the Scalance article. Top-level and nested items pass through the same chain of Where
 * clauses, each keyed on catalog ids or on the article groups of that article and of each item.
 * The method recurses into children and replaces each child list in place. If the device yields no
 * such article, the items come back untouched.
 */
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter;

public static class ScalanceAccessoryFilterHelper
{
    public static IEnumerable<CatalogItem> FilterScalanceCatalogItems(
        IProductService productService,
        ISolutionGraph solutionGraph,
        Device device,
        IEnumerable<CatalogItem> items)
    {
        // Resolved again at every recursion level from the same device and graph.
        var scalanceMlfb = GetScalanceMlfb(solutionGraph, device);

        if (scalanceMlfb == null)
        {
            return items;
        }

        // Antenna and antenna-cable entries are dropped for any Scalance article, whatever its
        // group.
        IEnumerable<CatalogItem> filteredItems = items.Where(p => p.Id != "Antennas" && p.Id != "AntennaCables");

        // The simple security accessory stays only for ScalanceS articles outside ScalanceS600.
        // For example, an S600 article loses it here but keeps the
        // NetworkSecurityScalanceMAcessory item at the next step.
        filteredItems = IsAntennaType(productService, scalanceMlfb)
            ? filteredItems
            : filteredItems.Where(p => p.Id != "NetworkSecuritySimpleAccessory");

        filteredItems = IsSfpType(productService, scalanceMlfb)
            ? filteredItems
            : filteredItems.Where(p => p.Id != "NetworkSecurityScalanceMAcessory");

        // Items with no Mlfb pass either branch. An SC article keeps only terminal blocks, CPlugs
        // and qualifying Tap104 items; any other article loses terminal blocks and Siplus items.
        filteredItems = IsScalanceSc(productService, scalanceMlfb)
            ? filteredItems.Where(p => string.IsNullOrEmpty(p.Mlfb) ||
                                       productService.IsMemberOfArticleGroup(p.Mlfb, "Terminalblock") ||
                                       productService.IsMemberOfArticleGroup(p.Mlfb, "CPlug") ||
                                       ShouldContainScalanceTap104(p, scalanceMlfb, productService))
            : filteredItems.Where(p => string.IsNullOrEmpty(p.Mlfb) ||
                                       (!productService.IsMemberOfArticleGroup(p.Mlfb, "Terminalblock") &&
                                        !productService.IsMemberOfArticleGroup(p.Mlfb, "Siplus")));

        // Mutates the Children of the incoming items, so callers see the filtered child lists on
        // their own objects. Because filteredItems is a deferred query, its predicates run here
        // and again when the caller enumerates the result.
        filteredItems.ForEach(filtered =>
        {
            if (filtered.Children.Any())
            {
                filtered.Children = FilterScalanceCatalogItems(productService, solutionGraph, device, filtered.Children.OfType<CatalogItem>())
                    .OfType<ICatalogItem>().ToList();
            }
        });

        return filteredItems;
    }

    private static bool ShouldContainScalanceTap104(
        ICatalogItem catalogItem,
        string mlfb,
        IProductService productService)
    {
        // True only when the device article supports 100 or 1000 Mbit and the catalog item belongs
        // to the ScalanceTap104 group.
        return (productService.GetArticlePropertyValue(mlfb, "TransmissionRate100Mbit").AsBool() ||
                productService.GetArticlePropertyValue(mlfb, "TransmissionRate1000Mbit").AsBool()) &&
               productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "ScalanceTap104");
    }

    private static bool IsScalanceSc(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "ScalanceSc");
    }

    private static string? GetScalanceMlfb(ISolutionGraph solutionGraph, Device device)
    {
        // Null when the device has no order-only article, which makes the caller skip all
        // filtering.
        return device.GetArticlesAllWithOrderOnly<Article>(solutionGraph).FirstOrDefault()?.Mlfb;
    }

    private static bool IsSfpType(IProductService productService, string scalanceMlfb)
    {
        return productService.IsMemberOfArticleGroup(scalanceMlfb, "ScalanceM") ||
               productService.IsMemberOfArticleGroup(scalanceMlfb, "ScalanceS600");
    }

    private static bool IsAntennaType(IProductService productService, string scalanceMlfb)
    {
        return productService.IsMemberOfArticleGroup(scalanceMlfb, "ScalanceS") &&
               !productService.IsMemberOfArticleGroup(scalanceMlfb, "ScalanceS600");
    }
}
