using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.CatalogFilters
{
    /// <summary>
    /// Represents a repository of <see cref="ICatalogFilter"/>s.
    /// </summary>
    public interface ICatalogFilterRepository
    {
        /// <summary>
        /// Creates the list of <see cref="ICatalogFilter"/>s the specified <see cref="ICatalogItem"/>.
        /// </summary>
        /// <param name="item">the target item</param>
        /// <returns>the list of <see cref="ICatalogFilter"/>s</returns>
        IEnumerable<ICatalogFilter> FiltersFor(ICatalogItem item);
    }
}
