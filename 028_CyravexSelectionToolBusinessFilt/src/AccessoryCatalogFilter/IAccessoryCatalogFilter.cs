using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter
{
    /// <summary>Narrows the accessory catalog items offered below a parent item.</summary>
    public interface IAccessoryCatalogFilter
    {
        IEnumerable<CatalogItem> GetFilteredItems(CatalogItem parent, IEnumerable<CatalogItem> items);
    }
}
