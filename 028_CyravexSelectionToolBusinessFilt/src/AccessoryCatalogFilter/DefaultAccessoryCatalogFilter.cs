/*
 * Pass-through filter for device types with no special rules: it returns the given items exactly
 * as received.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter
{
    internal class DefaultAccessoryCatalogFilter : IAccessoryCatalogFilter
    {
        public IEnumerable<CatalogItem> GetFilteredItems(CatalogItem parent, IEnumerable<CatalogItem> items)
        {
            return items;
        }
    }
}
