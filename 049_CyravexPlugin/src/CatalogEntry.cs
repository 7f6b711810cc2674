using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Business.SelectionTool;

namespace Cyravex.Plugin
{
    /// <summary>
    ///   Base class for all folders and entries in the catalog.
    /// </summary>
    [PublicAPI]
    public class CatalogEntry
    {
        /// <summary>
        /// Root is built from a string, so it has no parent and ends the walk in GetPosition. Its
        /// own position, 0, still appears as the first segment of every id.
        /// </summary>
        private static readonly CatalogEntry Root = new CatalogEntry("0");
        /// <summary>
        /// Positions are relative to the parent, so PlantConfigurations gets the id "0.0" and
        /// IndustrialControls gets "0.80".
        /// </summary>
        public static readonly CatalogEntry PlantConfigurations = new CatalogEntry(Root, 0);
        public static readonly CatalogEntry IndustrialControls = new CatalogEntry(Root, 80);

        /// <summary>
        /// Kept so existing plugins still compile; its slot 10 under Root stays taken.
        /// </summary>
        [Obsolete("Folder has been removed from application.")]
        public static readonly CatalogEntry MarketSpecificSolutions = new CatalogEntry(Root, 10);

        /// <summary>
        /// Still needed as the parent of DriveDimensioning and DriveConfiguration, whose ids are
        /// "0.70.0" and "0.70.10".
        /// </summary>
        [Obsolete("Obsolete due to grouping. Please use Groupings DriveDimensioning and DriveConfiguration")]
        public static readonly CatalogEntry DriveTechnology = new CatalogEntry(Root, 70);
        /// <summary>
        /// Static fields initialize in textual order, so DriveTechnology must be declared above
        /// these entries; otherwise their parent would be null and their ids would lose the "0.70"
        /// prefix.
        /// </summary>
        public static readonly CatalogEntry DriveDimensioning = new CatalogEntry(DriveTechnology, 0);
        public static readonly CatalogEntry DriveConfiguration = new CatalogEntry(DriveTechnology, 10);

        /// <summary>
        /// Gives the id "0.170". Gaps between positions leave room for folders inserted later.
        /// </summary>
        public static readonly CatalogEntry OtherDevices = new CatalogEntry(Root, 170);

        /// <summary>
        /// Has no parent, so its id is just "9999" rather than a path below Root; the same applies
        /// to FamilyRoot with "200".
        /// </summary>
        public static readonly CatalogEntry TopItemRoot = new CatalogEntry("9999");
        public static readonly CatalogEntry FamilyRoot = new CatalogEntry("200");

        /// <summary>
        ///   Represents the catalog entry which is used as a base for all panels availabe via the Panel-Wizard.
        /// </summary>
        public static readonly CatalogEntry Panels = new CatalogEntry(Root, 50);

        /// <summary>
        ///   Initializes a new instance of the <see cref="CatalogEntry" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="position">The position.</param>
        /// <exception cref="ArgumentOutOfRangeException">If position is below 0.</exception>
        protected CatalogEntry(CatalogEntry parent, int position)
        {
            // Zero is allowed, and several built-in entries use it. Duplicate positions under one
            // parent are not rejected here.
            if (position < 0) throw new ArgumentOutOfRangeException(nameof(position));
            Parent = parent;
            Position = position;
        }

        /// <summary>
        /// Used only for parentless roots. The string is parsed with the invariant culture, so a
        /// non-numeric value throws FormatException during static initialization.
        /// </summary>
        private CatalogEntry(string position)
        {
            Position = Convert.ToInt32(position, CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///   Gets the parent of the entry, this should never be null.
        /// </summary>
        internal CatalogEntry Parent { get; }

        /// <summary>
        ///   The relative folder position in the (respective) Catalog.
        /// </summary>
        internal int Position { get; set; }

        /// <summary>
        ///   An internal id created from the position sequence.
        /// </summary>
        public virtual string Id
            => GetPosition();

        /// <summary>
        ///   Gets a string representing path to a particular catalog entry
        /// </summary>
        internal string GetPosition()
        {
            // The walk starts at the leaf and climbs to the root, so a stack reverses the order to
            // root-first.
            var numbers = new Stack<int>();
            // Stops at the first entry with a null Parent. A parent cycle would make this loop
            // forever.
            for (var current = this; current != null; current = current.Parent)
                numbers.Push(current.Position);

            // For example, DriveConfiguration yields the positions [0, 70, 10], joined into
            // "0.70.10".
            return string.Join(".", numbers);
        }
    }

    /// <summary>
    ///   abstract base class for all Catalog Entries of the Plugin-Catalog-Interface
    /// </summary>
    [PublicAPI]
    public abstract class PluginCatalogEntry : CatalogEntry
    {
        protected PluginCatalogEntry(CatalogEntry parent, int position)
            : base(parent, position)
        {
        }

        /// <summary>
        /// Each subclass overrides this with its own tag, which tells the host what kind of entry
        /// it is.
        /// </summary>
        internal virtual string Kind { get; } = "Other";

        /// <summary>
        ///   An additional URL for an entry.
        /// </summary>
        public virtual string AdditionalInfoUrl { get; }

        /// <summary>
        ///   Returns the additional data suplus to the name in a catalogentry.
        /// </summary>
        /// <param name="culture">
        ///   <see cref="CultureInfo" />>
        /// </param>
        /// <returns>returns data in an Catalogentry additoional to the name</returns>
        public virtual string GetDescription(CultureInfo culture)
        {
            // Null means the entry has no description.
            return null;
        }

        /// <summary>
        ///   A set of additional actions that can be taken for a specific entry.
        /// </summary>
        /// <returns>This method has to return an empty collection if no actions are provided.</returns>
        public virtual IEnumerable<CustomCommandDefinition> GetAdditionalActions(
            ICatalogController catalogController)
        {
            // An empty sequence, never null, as the contract above requires.
            yield break;
        }

        /// <summary>
        ///   Gets the graphic for an entry, which can be diplayed in the details-view.
        /// </summary>
        /// <value>The graphic.</value>
        public abstract object Graphic { get; }

        /// <summary>
        ///   Gets the thumbnail for an entry, which can be compared to an Article-Thumbnail.
        /// </summary>
        /// <value>
        ///   The thumbnail which can be used for the entry. The maximum size is 30x30 pixels. An empty string is also
        ///   vald and situations where no thumbnail is available.
        /// </value>
        public abstract object Thumbnail { get; }

        /// <summary>
        ///   Returns the help topic for an entry. If null the default topic for the entry is displayed.
        /// </summary>
        public virtual string TopicId
        {
            // Null makes the host use the default help topic.
            get { return null; }
        }

        /// <summary>
        ///   Returns the pluginname which adds the catalogentry
        /// </summary>
        public virtual string GetPluginName()
        {
            // An empty string, not null, when the plugin gives no name.
            return string.Empty;
        }

        /// <summary>
        ///   Gets the name of the entry concerning the culture.
        /// </summary>
        /// <param name="culture">Culture a text should be retrieved for.</param>
        /// <returns>Retrieved name</returns>
        public abstract string GetText(CultureInfo culture);

        /// <summary>
        ///   Gets the Group
        /// </summary>
        public virtual IEnumerable<string> GetGroups()
        {
            // No groups by default; the sequence is empty rather than null.
            yield break;
        }

        /// <summary>
        ///   The module was selected in the catalog.
        /// </summary>
        /// <param name="group">The group.</param>
        public abstract void OnSelected(IReadOnlyGroup group);
    }

    /// <summary>
    /// Catalog entry bound to an ExtensibleGroupType, which is fixed when the entry is constructed.
    /// </summary>
    [PublicAPI]
    public abstract class PluginCatalogExtensibleGroupTypeEntry : PluginCatalogEntry
    {
        internal override string Kind { get; } = "ExtensibleGroup";
        protected PluginCatalogExtensibleGroupTypeEntry(CatalogEntry parent, int position, ExtensibleGroupType extensibleGroupType)
            : base(parent, position)
        {
            ExtensibleGroupType = extensibleGroupType;
        }
        public ExtensibleGroupType ExtensibleGroupType { get; }
    }

    /// <summary>
    /// A mutable bag of catalog display data. Every property may stay null; nothing here checks the
    /// values.
    /// </summary>
    public class CatalogItemInformation
    {
        public string AdditionalUrl
        {
            get; set;
        }

        public string ArticleNumber
        {
            get; set;
        }

        /// <summary>
        ///   Gets a value indicating whether [show article in product catalog] is available for this article
        /// </summary>
        /// <value><c>true</c> if [show article in product catalog] is supported; otherwise, <c>false</c>.</value>
        public bool CanArticleCatalogExport
        {
            get; set;
        }

        public string CatalogType
        {
            get; set;
        }

        public string Description
        {
            get; set;
        }

        public string ImageUrl
        {
            get; set;
        }

        public string SiosUrl
        {
            get; set;
        }
        public string Text
        {
            get; set;
        }
        public string TopicContent
        {
            get; set;
        }
    }
}
