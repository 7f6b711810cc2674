using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model.Catalog.Filter;
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

namespace Cyravex.Business.SelectionTool.Model.Catalog
{
    /// <summary>
    ///     Interface für alle nodes im catalog
    /// </summary>
    public interface ICatalogNode
    {
        #region Properties

        /// <summary>
        ///     Das Parent (owner) vom aktuellen Node
        /// </summary>
        ICatalogNode Parent { get; }

        /// <summary>
        ///     Children nach den filters
        /// </summary>
        IEnumerable<ICatalogNode> Children { get; }

        /// <summary>
        /// Leaves walks the subtree and returns only the nodes that have no children.
        /// </summary>
        IEnumerable<ICatalogNode> Leaves();

        /// <summary>
        ///     Der name vom node
        /// </summary>
        string Name { get; }

        /// <summary>
        ///     Id pro node
        /// </summary>
        string Id { get; }

        #endregion

        #region Methods

        #region Structuring

        /// <summary>
        /// MakeChildOf and RemoveFromParent change which node owns this one, so Parent and the old
        /// parent's children move together.
        /// </summary>
        void MakeChildOf(ICatalogNode parent);

        void RemoveFromParent();

        /// <summary>
        /// The sibling comes first here, while ICatalog takes the nodes first and the sibling last.
        /// </summary>
        void InsertBefore(ICatalogNode siblingNode, ICatalogNode node);

        void InsertBefore(ICatalogNode siblingNode, IEnumerable<ICatalogNode> nodes);

        void InsertAfter(ICatalogNode siblingNode, ICatalogNode node);

        void InsertAfter(ICatalogNode siblingNode, IEnumerable<ICatalogNode> nodes);

        void InsertFront(ICatalogNode node);

        void InsertFront(IEnumerable<ICatalogNode> nodes);

        void InsertBack(ICatalogNode node);

        void InsertBack(IEnumerable<ICatalogNode> nodes);

        /// <summary>
        ///     Löscht ein node im aktuellen sub tree
        /// </summary>
        /// <param name="node">node so als root node im sub tree</param>
        bool Remove(ICatalogNode node);

        /// <summary>
        /// Like the single-node Remove, this deletes each given node with its own subtree.
        /// </summary>
        bool Remove(IEnumerable<ICatalogNode> nodes);

        #endregion

        #region Filtering

        /// <summary>
        /// Filters set on a node also hide nodes beneath it, as IsRemovedByFilter describes.
        /// </summary>
        IEnumerable<ICatalogFilter> Filters { get; }
        void AddFilter(ICatalogFilter filter);

        /// <summary>
        /// Removing a filter makes the nodes it hid appear again in Children and Find.
        /// </summary>
        void RemoveFilter(ICatalogFilter filter);

        #endregion

        #region Sorting

        /// <summary>
        /// Sort is the comparer that orders Children; ResetSort drops it and goes back to the
        /// default order.
        /// </summary>
        IComparer<ICatalogNode> Sort { get;}

        /// <summary>
        /// Passing a comparer here replaces any sort this node inherited from its parent.
        /// </summary>
        void SetSort(IComparer<ICatalogNode> sortComparer);

        void ResetSort();

        #endregion

        #region Searching

        /// <summary>
        ///     Sucht alle node im benutzen filter unterbaum mit bestimmte eigenschaften
        /// </summary>
        IEnumerable<T> Find<T>(System.Func<T, bool> searchFunction)
            where T : ICatalogNode
            ;

        #endregion

        #region FilteredSubTree

        /// <summary>
        /// wie die property Children, aber verzichtet auf die Filterung
        /// </summary>
        IEnumerable<ICatalogNode> ChildrenUnfiltered { get; }

        /// <summary>
        /// ob der Knoten unterhalb eines Filter eines Elternknoten gefiltert wird
        /// also entweder: 
        /// 1) via eigenem Filter
        /// 2) via Eltern-, etc. - Filter 
        /// </summary>
        bool IsRemovedByFilter { get;}

        /// <summary>
        /// Wie Find, iteriert über einen ungefilterten Knoten.
        /// </summary>
        IEnumerable<T> FindInUnfiltered<T>(System.Func<T, bool> searchFunction) 
            where T : ICatalogNode;

        #endregion

        /// <summary>
        /// Erstellt einen neuen Catalog mit der Wurzel
        /// eines bestehenden Catalogs, womit der bestehende
        /// Catalog zu einem Sub-Catalog wird.
        /// </summary>
        /// <param name="inheritFilters"> Geben Sie an, ob der Filter vom übergeordneten Knoten geerbt werden soll </param>
        /// <param name="inheritSort"> Geben Sie an, ob der Sortierer vom übergeordneten Knoten geerbt werden soll </param>
        ICatalogNode AsSubCatalog(bool inheritFilters = true, bool inheritSort = true);


        /// <summary>
        /// Realisiert ein Visitor-Pattern, wobei je nach Objektklasse (Accessory, Article, etc.)
        /// Die richtige Methode im Visitor getriggert wird.
        /// </summary>
        /// <typeparam name="T"> Rückgabetyp des Visitors sowie des Visit.- Aufrufes. </typeparam>
        /// <param name="visitor"> Der Visitor, der benutzt wird. </param>
        /// <returns> Abhängig vom Typ des Visitors. </returns>
        T Visit<T>(ICatalogVisitor<T> visitor);

        #endregion
    }
}
