namespace Cyravex.Business.SelectionTool.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using Cyravex.Annotations;
    using Cyravex.Business.Model;
    using Cyravex.Business.SelectionTool.CatalogFilters;
    using Cyravex.ServiceLocation;

    /// <summary>
    /// The catalog item.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Id={Id}, Mlfb={Mlfb}, Text={Text}, CatalogItemType={CatalogItemType}")]
    public class CatalogItem : Identifiable,
                               ICatalogItem
    {
        #region Fields

        /// <summary>
        /// The dummy catalog item.
        /// </summary>
        public const string DummyCatalogItem = "DUMMY";

        #endregion

        #region status color

        /// <summary>
        /// The status color.
        /// </summary>
        public struct StatusColor
        {
            /// <summary>
            /// The red.
            /// </summary>
            public const string Red = "Red";

            /// <summary>
            /// The yellow.
            /// </summary>
            public const string Yellow = "Yellow";

            /// <summary>
            /// The green.
            /// </summary>
            public const string Green = "Green";
        }

        #endregion

        #region Public Events

        /// <summary>
        /// The property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The catalog item.
        /// </summary>
        /// <param name="catalogId">
        /// The catalog id.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="articleType">
        /// The article type.
        /// </param>
        /// <param name="catalogItemType">
        /// The catalog item type.
        /// </param>
        /// <param name="parentCatalogItem">
        /// The parent item in the catalog for recursive traversal
        /// </param>
        /// <summary>
        /// A catalog item without a parent (a root, or an item that an information popup or print shows on its own).
        /// </summary>
        public CatalogItem(string catalogId, string text, string productType = null, string catalogItemType = null)
            : this(catalogId, text, productType, catalogItemType, null)
        {
        }

        public CatalogItem(string catalogId, string text, string articleType, string catalogItemType, ICatalogItem parentCatalogItem)
            : this(catalogId, text, articleType, catalogItemType, parentCatalogItem, false)
        {
        }

        /// <summary>
        /// A catalog item; with withoutFilters, a synthetic one (a family, a root or a device shown in the catalog) that
        /// asks the catalog filter repository for no filters.
        /// </summary>
        public CatalogItem(string catalogId, string text, string articleType, string catalogItemType, ICatalogItem parentCatalogItem, bool withoutFilters)
        {
            Id = catalogId;
            // Items start enabled and searchable. IsSearchable is get-only, so this is its only
            // assignment.
            IsEnabled = true;
            IsSearchable = true;
            Text = text;
            // Description is get-only and always null for items built by this constructor.
            Description = null;
            ArticleType = articleType;
            CatalogItemType = catalogItemType;
            ParentCatalogItem = parentCatalogItem;

            if (withoutFilters)
            {
                Filters = Enumerable.Empty<ICatalogFilter>();
                return;
            }

            try
            {
                // Everything FiltersFor can read (id, text, both types, parent) is assigned above.
                // Moving this lookup earlier would hand the repository a half-filled item. ToList
                // runs the query once, so Filters is a fixed snapshot from construction time.
                var catalogFilterRepository = ServiceLocator.Current.GetInstance<ICatalogFilterRepository>();
                // Only ServiceLocatorException is caught. Any exception thrown by the repository
                // itself still escapes the constructor.
                Filters = catalogFilterRepository.FiltersFor(this).ToList();
            }
            catch (ServiceLocatorException)
            {
                // No filter available, well, maybe there's a better way to test this, but this is fast and required
                // to calculate all options.
                Filters = Enumerable.Empty<ICatalogFilter>();
            }
        }

        /// <summary>
        /// The serialization constructor.
        /// </summary>
        /// <param name="info">
        /// The serialization info.
        /// </param>
        /// <param name="context">
        /// The streaming context.
        /// </param>
        protected CatalogItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the article type.
        /// </summary>
        public string ArticleType { get; }

        /// <summary>
        /// Gets or sets the additional info url.
        /// </summary>
        public string AdditionalInfoUrl { get; }

        /// <summary>
        /// Gets or sets the catalog item type.
        /// </summary>
        public string CatalogItemType { get; }

        /// <summary>
        /// The children.
        /// </summary>
        public IList<ICatalogItem> Children
        {
            get
            {
                // Created on first read, and again after the setter stores null. This getter and
                // GetChildren therefore never return null.
                return _children ?? (_children = new ObservableCollection<ICatalogItem>());
            }

            set
            {
                // The list is stored as given, not copied. Later changes made through the caller's
                // reference show up here.
                _children = value;
            }
        }

        /// <summary>
        /// Gets or sets the color status.
        /// </summary>
        public string ColorStatus { get; set; }

        /// <summary>
        /// Gets or sets the color status text.
        /// </summary>
        public string ColorStatusToolTip { get; set; }

        /// <summary>
        /// Gets or sets the color status text.
        /// </summary>
        public string ColorStatusText { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets or sets the graphic.
        /// </summary>
        public CatalogItemImage Graphic
        {
            get
            {
                // A new image object is built on every read. Two reads are not reference-equal.
                return new CatalogItemImage(Id, ImageTypes.Normal);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsArticle.
        /// </summary>
        public bool IsArticle
        {
            get
            {
                // The null-or-empty check guards the Equals call from a NullReferenceException.
                // The comparison is ordinal and case-sensitive, so "article" does not match. The
                // other Is... checks compare the same way with ==.
                return !string.IsNullOrEmpty(CatalogItemType) && CatalogItemType.Equals("Article");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsCommand.
        /// </summary>
        public bool IsCommand
        {
            get
            {
                return !string.IsNullOrEmpty(CatalogItemType) && CatalogItemType == "Command";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsDeviceFamily.
        /// </summary>
        public bool IsDeviceFamily
        {
            get
            {
                return !string.IsNullOrEmpty(CatalogItemType) && CatalogItemType == "DeviceFamily";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsDeviceType.
        /// </summary>
        public bool IsDeviceType
        {
            get
            {
                return !string.IsNullOrEmpty(CatalogItemType) && CatalogItemType == "DeviceType";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsEnabled.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the is enabled text id (the first of <see cref="IsEnabledTextIds"/>).
        /// </summary>
        public string IsEnabledTextId { get => IsEnabledTextIds?.FirstOrDefault(); set => IsEnabledTextIds = value == null ? null : [value]; }

        /// <summary>
        /// Gets or sets the text ids of the reasons the item is disabled.
        /// </summary>
        public IEnumerable<string> IsEnabledTextIds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsFilter.
        /// </summary>
        public bool IsFilter
        {
            get
            {
                return !string.IsNullOrEmpty(CatalogItemType) && CatalogItemType == "Filter";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsFolder.
        /// </summary>
        public bool IsFolder
        {
            get
            {
                return !string.IsNullOrEmpty(CatalogItemType) && CatalogItemType == "Folder";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsGrouping.
        /// </summary>
        public bool IsGrouping
        {
            get
            {
                return !string.IsNullOrEmpty(CatalogItemType) && CatalogItemType == "Grouping";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsSearchable.
        /// </summary>
        public bool IsSearchable { get; }

        /// <summary>
        /// Gets or sets a value indicating whether IsTopItem.
        /// </summary>
        public bool IsTopItem { get; set; }

        /// <summary>
        /// Gets or sets the milestone of the item (type and date, from the catalog's properties).
        /// </summary>
        public CatalogItemMilestone Milestone { get; set; }

        /// <summary>
        /// The item.
        /// </summary>
        public CatalogItem Item
        {
            get
            {
                // This is the same instance, exposed under the concrete CatalogItem type instead
                // of ICatalogItem.
                return this;
            }
        }

        /// <summary>
        /// Gets or sets the mlfb.
        /// </summary>
        public string Mlfb
        {
            get
            {
                // Non-articles get an empty string, never null. For articles the order number is
                // the item's Id.
                if (!IsArticle)
                {
                    return string.Empty;
                }

                var mlfb = Id;
                return mlfb;
            }
        }

        /// <summary>
        /// Gets or sets the parent catalog item.
        /// </summary>
        public ICatalogItem ParentCatalogItem { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// Gets/sets the proposed order quantity which is later used in the creation of the self order
        /// </summary>
        public int ProposedOrderQuantity
        {
            get
            {
                // The value is kept as text through the indexer. Convert.ToInt32 turns null into 0
                // and throws FormatException for text that is not a whole number.
                return Convert.ToInt32(this["ProposedOrderQuantity"]);
            }

            set
            {
                // Round trip: 5 is stored as "5" and read back as 5.
                this["ProposedOrderQuantity"] = Convert.ToString(value);
            }
        }

        /// <summary>
        /// Gets or sets the sios site id.
        /// </summary>
        public string SiosId
        {
            get
            {
                // CatalogItemType is a single string, so at most one of these checks can match.
                // Their order does not change the result.
                if (IsArticle)
                {
                    return Mlfb;
                }

                if (IsDeviceType)
                {
                    return Id;
                }

                if (IsDeviceFamily)
                {
                    return Text;
                }
                
                // Any other type yields null here, whereas Mlfb yields an empty string.
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the thumbnail.
        /// </summary>
        public CatalogItemImage Thumbnail
        {
            get
            {
                // A new image object is built on every read, as with Graphic.
                return new CatalogItemImage(Id, ImageTypes.Thumbnail);
            }
        }
        #endregion

        #region Indexers

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The create.
        /// </summary>
        /// <param name="project">
        /// The project.
        /// </param>
        public void Create(Project project)
        {
        }

        /// <summary>
        /// The get children.
        /// </summary>
        /// <returns>
        /// </returns>
        public IEnumerable<ICatalogItem> GetChildren()
        {
            // This returns the live Children list, not a copy. Casting it back allows the children
            // to be changed.
            return Children;
        }

        /// <summary>
        /// The on property changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is read once before it is invoked. An unsubscribe between the check and
            // the call cannot cause a NullReferenceException.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Resets the IsEnabled property to true.
        /// </summary>
        public void ResetEnableStatus()
        {
            // This returns the item to its constructed state: enabled, with no text id.
            IsEnabled = true;
            // The text id is cleared as well. Otherwise a stale reason could remain attached to an
            // item that is now enabled.
            IsEnabledTextId = null;
        }
        #endregion

        #region Methods

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether is smart sort allowed.
        /// </summary>
        public virtual bool IsSmartSortAllowed { get; } = true;

        /// <summary>
        /// Gets the filters.
        /// </summary>
        public IEnumerable<ICatalogFilter> Filters { get; }
        #endregion

        #region Fields

        /// <summary>
        /// The _children.
        /// </summary>
        private IList<ICatalogItem> _children;

        #endregion
    }
}
