/*
 * Declares a catalog tree that can be enumerated node by node from its root. It supports bulk
 * insertion of nodes before or after a sibling, or at the front or back of a parent, and a typed
 * search.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model.Catalog
{
    /// <summary>
    /// Interface für alle nodes im catalog
    /// </summary>
    public interface ICatalog : IEnumerable<ICatalogNode>
    {
        /// <summary>
        /// Root node vom catalog
        /// </summary>
        ICatalogNode Root { get; }

        void InsertBefore(IEnumerable<ICatalogNode> nodes, ICatalogNode siblingNode);

        void InsertAfter(IEnumerable<ICatalogNode> nodes, ICatalogNode siblingNode);

        void InsertFront(IEnumerable<ICatalogNode> nodes, ICatalogNode parent);

        void InsertBack(IEnumerable<ICatalogNode> nodes, ICatalogNode parent);

        /// <summary>
        /// Because T is constrained to ICatalogNode, a search can return a specific node subtype.
        /// </summary>
        IEnumerable<T> Find<T>(System.Func<T, bool> searchFunction) where T : ICatalogNode;
    }
}
