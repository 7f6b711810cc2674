using System.Collections.Generic;
using System.Globalization;

namespace Cyravex.Plugin
{
    /// <summary>
    /// An entry in the selection catalog which contains other PluginCatalogEntries.
    /// </summary>
    [PublicAPI]
    public abstract class PluginCatalogFolder : PluginCatalogEntry
    {
        /// <summary>
        /// Children come only from GetChildren; the folder itself holds no list.
        /// </summary>
        protected PluginCatalogFolder(CatalogEntry parent, int position)
            : base(parent, position)
        {
        }

        /// <summary>
        /// Subclasses hide Thumbnail and OnSelected, which are sealed, but can still supply a
        /// Graphic.
        /// </summary>
        internal override string Kind { get; } = "Folder";

        /// <summary>
        /// Graphic of a folder is always empty.
        /// </summary>
        /// <value>Is always <c>null</c>.</value>
        public override object Graphic => null;

        /// <summary>
        /// Indicates if this <see cref="PluginCatalogFolder" /> has a filter.
        /// A filter can be selected by the user to display only available values matching this filter.
        /// </summary>
        public virtual bool HasFilter { get { return false; } }

        /// <summary>
        /// Lists all possible filters for this configurator.
        /// </summary>
        /// <returns>Possible filters.</returns>
        public virtual IEnumerable<ICatalogFilter> GetFilters()
        {
            yield break;
        }

        /// <summary>
        /// Lists the subentries of this entry.
        /// </summary>
        /// <returns>Collection of sub entries.</returns>
        public abstract IEnumerable<PluginCatalogEntry> GetChildren();

        /// <summary>
        /// Thumbnail of a folder is always empty.
        /// </summary>
        /// <value>Is always <c>null</c>.</value>
        public sealed override object Thumbnail => null;

        /// <summary>
        /// Retrieves the description of a folder. Since it is not used it returns always <c>null</c>.
        /// </summary>
        /// <param name="culture">Culture to retrieve a description for.</param>
        /// <returns>Description of the entry.</returns>
        public override string GetDescription(CultureInfo culture)
        {
            return null;
        }

        /// <inheritdoc />
        /// <remarks>
        /// Nothing happens here because a folder has no immediate action.
        /// </remarks>
        public sealed override void OnSelected(IReadOnlyGroup group)
        {
            // Nothing happens here because a folder has no immediate action.
        }
    }

    /// <summary>
    /// An entry in the selection catalog which contains other PluginCatalogEntries and represents a grouping.
    /// </summary>
    [PublicAPI]
    public abstract class PluginCatalogGrouping : PluginCatalogFolder
    {
        /// <summary>
        /// A grouping also seals Graphic and GetDescription, so only the text and the children
        /// vary.
        /// </summary>
        internal override string Kind { get; } = "Grouping";

        protected PluginCatalogGrouping(CatalogEntry parent, int position)
            : base(parent, position)
        {
        }

        /// <summary>
        /// Graphic of a grouping is always empty.
        /// </summary>
        /// <value>Is always <c>null</c>.</value>
        public sealed override object Graphic => null;

        /// <summary>
        /// Groupings do not have any description so this method returns always null.
        /// </summary>
        /// <param name="culture">Culture to retrieve a description for.</param>
        /// <returns>Description of the entry.</returns>
        public sealed override string GetDescription(CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// A catalog entry containing a micro frontend.
    /// </summary>
    [PublicAPI]
    public abstract class PluginCatalogMicroFrontendEntry : PluginCatalogEntry
    {
        /// <summary>
        /// Graphic and Thumbnail are always null. GetText and OnSelected are still left for the
        /// subclass to implement.
        /// </summary>
        internal override string Kind { get; } = "MicroFrontend";
        protected PluginCatalogMicroFrontendEntry(CatalogEntry parent, int position)
            : base(parent, position)
        {
        }
        /// <summary>
        /// not used yet, just a placeholder
        /// </summary>
        public override object Graphic
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// not used yet, just a placeholder
        /// </summary>
        public override object Thumbnail
        {
            get
            {
                return null;
            }
        }
    }
}
