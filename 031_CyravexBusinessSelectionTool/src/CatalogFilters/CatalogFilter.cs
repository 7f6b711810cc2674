using System;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Business.SelectionTool.CatalogFilters
{
    /// <summary>
    /// Defines a filter that determines the state of catalog items.
    /// </summary>
    public interface ICatalogFilter
    {
        /// <summary>
        /// Determines the state of the specified item.
        /// </summary>
        /// <param name="item">the item to test</param>
        /// <param name="resultList">the result list</param>
        /// <returns>the state of the item</returns>
        CatalogItemState ItemState(ICatalogItem item, IReadOnlyResultList resultList);
    }

    /// <summary>
    /// Defines the state of the specified catalog item
    /// </summary>
    [Flags]
    public enum CatalogItemState
    {
        /// <summary>
        /// Defines a None/empty flag
        /// </summary>
        None = 0,

        /// <summary>
        /// Defines the states of a catalog item, meaning it is disabled for the user
        /// </summary>
        Disabled = 1,

        /// <summary>
        /// Defines the state of a catalog item, meaning it is hidden for the user
        /// </summary>
        Hidden = 2,
    }
}
