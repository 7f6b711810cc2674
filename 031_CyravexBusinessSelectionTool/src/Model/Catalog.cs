using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Represents a catalog of <see cref="ICatalogItem"/>s.
    /// </summary>
    public interface ICatalog
    {
        /// <summary>
        /// Retrieves a sub catalog by passing a new root id as string.
        /// </summary>
        /// <param name="newRootId">new root item as id value</param>
        /// <returns>sub catalog wit the specified item as root item</returns>
        ICatalog GetSubCatalog(string newRootId);

        /// <summary>
        /// Root item, containing all children for access
        /// </summary>
        ICatalogItem Root { get; }

        /// <summary>
        /// Gets all items that match with the conditions of the given predicate from the catalog.
        /// </summary>
        /// <param name="predicate">The predicate to choose the items.</param>
        /// <returns>All items that match with the conditions of the given predicate.</returns>
        IEnumerable<ICatalogItem> GetAllItems(Predicate<ICatalogItem> predicate);

        /// <summary>
        /// get all children of a specified item
        /// </summary>
        /// <param name="solutionGraph">the solution graph.</param>
        /// <param name="device">the device.</param>
        /// <param name="slot">the slot.</param>
        /// <param name="item">the catalog item with the children</param>
        /// <returns>all children of the catalog item</returns>
        IEnumerable<ICatalogItem> GetChildren(ISolutionGraph solutionGraph, Device device, Slot slot, ICatalogItem item);
    }

    /// <summary>
    /// Represents an item withen a <see cref="ICatalog"/>.
    /// </summary>
    public interface ICatalogItem
    {
        /// <summary>
        /// displays an optional detail link
        /// </summary>
        string AdditionalInfoUrl { get; }

        /// <summary>
        /// Get the type of this item for distinction purposes e.g. image creation
        /// </summary>
        string CatalogItemType { get; }

        /// <summary>
        /// Descriptive name of this item e.g. used for tooltips
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Returns an optional picture for this item used as background for the items tile
        /// </summary>
        CatalogItemImage Graphic { get; }

        /// <summary>
        /// Id the identifies this item within the catalog or graph
        /// </summary>
        string Id { get; }

        /// <summary>
        /// User is allowed to interact with this item e.g. edit actions
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Flag if this CatalogItem is a Folder or a DeviceFamily
        /// </summary>
        bool IsFolder { get; }

        /// <summary>
        /// this item is searchable in the search text field
        /// </summary>
        bool IsSearchable { get; }

        /// <summary>
        /// is smart sort allowed, all subtypes/children will be sorted
        /// </summary>
        bool IsSmartSortAllowed { get; }

        /// <summary>
        /// Is a catalog top item e.g. an root item without any parents
        /// </summary>
        bool IsTopItem { get; }

        /// <summary>
        /// Returns the implementation specific object that is behind this ICatalogItem for, among other things, queries of its type, etc.
        /// </summary>
        CatalogItem Item { get; }

        /// <summary>
        /// Returns the MLFB
        /// </summary>
        string Mlfb { get; }

        /// <summary>
        /// New access at a specified item if it exists once
        /// </summary>
        ICatalogItem ParentCatalogItem { get; set; }

        /// <summary>
        /// Returns the position in the catalog
        /// </summary>
        string Position { get; }

        /// <summary>
        /// Returns the sios Id
        /// </summary>
        string SiosId { get; }

        /// <summary>
        /// Returns the text of this item, this may be the name of the underlying item
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Returns an optional thumb picture of this item used as background for its tile preview in the catalog view
        /// </summary>
        CatalogItemImage Thumbnail { get; }

        /// <summary>
        /// Defines a creation functor for types (usually objects) that are created with this catalog item as base
        /// </summary>
        void Create(Project target);

        /// <summary>
        /// Get all children of this item
        /// </summary>
        /// <returns>list of items children</returns>
        IEnumerable<ICatalogItem> GetChildren();
    }
}
