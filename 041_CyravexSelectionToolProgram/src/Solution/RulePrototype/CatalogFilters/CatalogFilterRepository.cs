/*
 * Picks catalog filters for an item from the root of its parent chain: only items whose root Id is
 * ET200_SP get filters, and all others get an empty sequence.
 */
using Cyravex.Business.SelectionTool.CatalogFilters;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype.CatalogFilters;

public class CatalogFilterRepository : ICatalogFilterRepository
{
    private readonly IProductService _productService;

    public CatalogFilterRepository(IProductService productService)
    {
        _productService = productService;
    }
    
    
    private ICatalogItem FindRootCatalogItem(ICatalogItem item)
    {
        while (item.ParentCatalogItem is not null)
            item = item.ParentCatalogItem;
        return item;
    }
    
    /// <summary>
    /// This is a lazy iterator, so the root lookup runs only when the caller enumerates, and each
    /// enumeration builds a fresh pair of filters.
    /// </summary>
    public IEnumerable<ICatalogFilter> FiltersFor(ICatalogItem item)
    {
        if (FindRootCatalogItem(item).Id == "ET200_SP")
        {
            yield return new FailsafeFilterEt200Sp(_productService);
            yield return new EmptySlotFilterEt200Sp();
        }
    }
}
