using System;
using System.Collections.Generic;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Defines the graph of decisions used to configure devices.
    /// </summary>
    public interface IDecisionGraph : IGraph
    {
        /// <summary>
        /// Gets whether the graph contains filtered items.
        /// </summary>
        bool HasFilteredItem { get; }

        /// <summary>
        /// Adds the device family.
        /// </summary>
        /// <param name="deviceFamily">the device family.</param>
        void Add(DeviceFamily deviceFamily);

        /// <summary>
        /// Adds the device family layer.
        /// </summary>
        /// <param name="deviceFamilyLayer">the catalog item.</param>
        void Add(CatalogItem deviceFamilyLayer);

        /// <summary>
        /// Adds the filtered items.
        /// </summary>
        /// <param name="filteredItems">the filtered catalog items.</param>
        void Add(IEnumerable<CatalogItem> filteredItems);

        /// <summary>
        /// Adds the selection group to the device family.
        /// </summary>
        /// <param name="deviceFamily">the device family.</param>
        /// <param name="group">the selection group.</param>
        void Add(DeviceFamily deviceFamily, SelectionGroup group);

        /// <summary>
        /// Adds the selection group to the device family layer.
        /// </summary>
        /// <param name="deviceFamilyLayer">the catalog item.</param>
        /// <param name="group">the selection group.</param>
        void Add(CatalogItem deviceFamilyLayer, SelectionGroup group);

        /// <summary>
        /// Adds the selection category to the selection group.
        /// </summary>
        /// <param name="group">the selection group.</param>
        /// <param name="category">the selection category.</param>
        void Add(SelectionGroup group, SelectionCategory category);

        /// <summary>
        /// Adds the selection option to the selection category.
        /// </summary>
        /// <param name="category">the selection category.</param>
        /// <param name="option">the selection option.</param>
        void Add(SelectionCategory category, SelectionOption option);

        /// <summary>
        /// Creates a boolean option.
        /// </summary>
        /// <returns>the boolean option.</returns>
        BooleanOption CreateBooleanOption();

        /// <summary>
        /// Creates a search option.
        /// </summary>
        /// <returns>the search option.</returns>
        SearchOption CreateSearchOption();

        /// <summary>
        /// Creates a selection category.
        /// </summary>
        /// <returns>the selection category.</returns>
        SelectionCategory CreateSelectionCategory();

        /// <summary>
        /// Creates a selection group.
        /// </summary>
        /// <returns>the selection group.</returns>
        SelectionGroup CreateSelectionGroup();

        /// <summary>
        /// Creates a spinner option.
        /// </summary>
        /// <returns>the spinner option.</returns>
        SpinnerOption CreateSpinnerOption();

        /// <summary>
        /// Gets the device family.
        /// </summary>
        /// <returns>the device family.</returns>
        DeviceFamily GetDeviceFamily();

        /// <summary>
        /// Gets the device family layer.
        /// </summary>
        /// <returns>the catalog item.</returns>
        CatalogItem GetDeviceFamilyLayer();

        /// <summary>
        /// Gets the filtered catalog items.
        /// </summary>
        /// <returns>the filtered catalog items.</returns>
        IEnumerable<CatalogItem> GetFilteredCatalogItems();

        /// <summary>
        /// contains search item on all levels
        /// </summary>
        /// <param name="deviceFamily">parent item for selection</param>
        /// <returns>search item</returns>
        SelectionOption GetSearchOption(DeviceFamily deviceFamily);

        /// <summary>
        /// contains search item on all levels
        /// </summary>
        /// <param name="deviceFamilyLayer">Catalog item</param>
        /// <returns>search item</returns>
        // ReSharper disable once InconsistentNaming
        SelectionOption GetSearchOption(CatalogItem deviceFamilyLayer);

        /// <summary>
        /// Gets the selection categories.
        /// </summary>
        /// <returns>the selection categories.</returns>
        IEnumerable<SelectionCategory> GetSelectionCategories();

        /// <summary>
        /// Gets the selection categories of the given group.
        /// </summary>
        /// <param name="group">the group.</param>
        /// <returns>the selection categories of the given group.</returns>
        IEnumerable<SelectionCategory> GetSelectionCategories(SelectionGroup group);

        /// <summary>
        /// Gets the selection category.
        /// </summary>
        /// <param name="identifiable">the selection node.</param>
        /// <returns>the selection category</returns>
        SelectionCategory GetSelectionCategory(SelectionNode identifiable);

        /// <summary>
        /// Gets the selection group.
        /// </summary>
        /// <param name="identifiable">the selection node.</param>
        /// <returns>the selection group</returns>
        SelectionGroup GetSelectionGroup(SelectionNode identifiable);

        /// <summary>
        /// Gets the selection groups.
        /// </summary>
        /// <param name="deviceFamily">the device if the selection groups.</param>
        /// <returns>the selection groups</returns>
        IEnumerable<SelectionGroup> GetSelectionGroups(DeviceFamily deviceFamily);

        /// <summary>
        /// Gets the selection groups
        /// </summary>
        /// <param name="deviceFamilyLayer">catalog item</param>
        /// <returns>the selection groups</returns>
        // ReSharper disable once InconsistentNaming
        IEnumerable<SelectionGroup> GetSelectionGroups(CatalogItem deviceFamilyLayer);

        /// <summary>
        /// Get all selection groups.
        /// </summary>
        /// <param name="predicate">the predicate.</param>
        /// <returns>all needed selection groups</returns>
        IEnumerable<SelectionGroup> GetSelectionGroups(Func<SelectionGroup, bool> predicate);

        /// <summary>
        /// Gets the options of the selection category.
        /// </summary>
        /// <param name="category">the selection category.</param>
        /// <returns>the options of the selection category.</returns>
        IEnumerable<SelectionOption> GetSelectionOptions(SelectionCategory category);

        /// <summary>
        /// Gets the selection options.
        /// </summary>
        /// <returns>the selection options.</returns>
        IEnumerable<SelectionOption> GetSelectionOptions();

        /// <summary>
        /// Plugs the selection group into the device family.
        /// </summary>
        /// <param name="deviceFamily">the device family.</param>
        /// <param name="group">the selection group.</param>
        void Plug(DeviceFamily deviceFamily, SelectionGroup group);

        /// <summary>
        /// Plugs the selection category into the selection group.
        /// </summary>
        /// <param name="group">the selection group.</param>
        /// <param name="category">the selection category.</param>
        void Plug(SelectionGroup group, SelectionCategory category);

        /// <summary>
        /// Plugs the selection option into the selection category.
        /// </summary>
        /// <param name="category">the selection category.</param>
        /// <param name="option">the selection option.</param>
        void Plug(SelectionCategory category, SelectionOption option);

        /// <summary>
        /// Plugs the selection option into the device family.
        /// </summary>
        /// <param name="deviceFamily">the device family.</param>
        /// <param name="option">the selection option.</param>
        void Plug(DeviceFamily deviceFamily, SelectionOption option);
    }
}
