/*
 * Returns the catalog list unchanged, except when the parent catalog item is the
 * "DeviceAccessoires" folder; in that case it returns no items, so nothing is listed below that
 * folder.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterEt200Clean : ICatalogFilter
{
    private const string AccessoryFolder = "DeviceAccessoires";

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
                                                   CatalogItem parentCatalogItem,
                                                   IEnumerable<CatalogItem> catalogList,
                                                   IProductService productService)
    {
        // A null device or product service throws before any filtering, even though the decision
        // below uses only the list and the parent.
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(productService);

        return FilterAccessoryFolder(catalogList, parentCatalogItem);
    }

    private static IEnumerable<CatalogItem> FilterAccessoryFolder(IEnumerable<CatalogItem> catalogItems,
                                                                  CatalogItem parentCatalogItem)
    {
        // The Id must match exactly; for that folder the children are replaced by an empty
        // sequence.
        if (parentCatalogItem.Id == AccessoryFolder)
        {
            IEnumerable<CatalogItem> filteredCatalogItem = [];
            return filteredCatalogItem;
        }

        return catalogItems;
    }
}
