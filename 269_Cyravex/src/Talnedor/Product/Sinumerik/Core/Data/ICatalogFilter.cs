/*
 * Narrows a sequence of item strings according to a search text.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data
{
    internal interface ICatalogFilter
    {
        IEnumerable<string> FilterItems(IEnumerable<string> items, string searchText);
    }
}
