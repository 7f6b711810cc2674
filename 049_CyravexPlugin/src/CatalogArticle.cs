using System.Globalization;

namespace Cyravex.Plugin
{
    /// <summary>
    ///   Represents an article which should be shown in catalog.
    /// </summary>
    [PublicAPI]
    public abstract class PluginCatalogArticle : PluginCatalogEntry
    {
        /// <summary>
        /// The MLFB is fixed for the lifetime of the entry and is not validated.
        /// </summary>
        protected PluginCatalogArticle(CatalogEntry parent, int position, string mlfb)
            : base(parent, position)
        {
            Mlfb = mlfb;
        }

        /// <summary>
        /// Returns null, so a missing thumbnail leads to a fallback, and the graphic gives nothing
        /// here either unless it is overridden.
        /// </summary>
        internal override string Kind { get; } = "Article";

        /// <summary>
        /// A graphic is used if no thumbnail could be provided.
        /// </summary>
        public override object Graphic => null;

        /// <summary>
        /// Indicates if <see cref="PluginCatalogArticle" /> has any variants.
        /// This information is used by the platform to decide if the variants should be treated as an expandable list of items.
        /// </summary>
        public virtual bool HasVariants { get; }

        /// <summary>
        /// Gets the MLFB representing this article.
        /// </summary>
        public string Mlfb { get; }

        /// <summary>
        /// This has been deprecated and may not be overriden. Use <see cref="PluginCatalogEntry.Graphic" /> instead.
        /// </summary>
        /// <value>The thumbnail.</value>
        public override object Thumbnail => null;

        /// <summary>
        /// Returns the article's description to be displayed in the catalog.
        /// </summary>
        /// <param name="culture">The culture which should be used for text retrieval.</param>
        /// <returns>The retrieved text.</returns>
        public override string GetDescription(CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Returns the articles' text to be displayed in the catalog.
        /// </summary>
        /// <param name="culture">The culture which should be used for text retrieval.</param>
        /// <returns>The retrieved text.</returns>
        public override string GetText(CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// The folder which directly contains devices to be selected.
    /// Uses the <see cref="PluginDeviceType"/> base.
    /// </summary>
    [PublicAPI]
    public abstract class PluginCatalogDeviceTypeEntry : PluginCatalogEntry
    {
        /// <summary>
        /// The device type is not checked for null.
        /// </summary>
        protected PluginCatalogDeviceTypeEntry(CatalogEntry parent, int position, PluginDeviceType deviceType)
            : base(parent, position)
        {
            DeviceType = deviceType;
        }

        internal override string Kind { get; } = "DeviceType";

        /// <summary>
        /// The device type this catalog entry refers to
        /// </summary>
        public PluginDeviceType DeviceType { get; }

        /// <inheritdoc/>
        /// <remarks>The selected device type is now set inside the host engine. So this method does nothing.</remarks>
        public sealed override void OnSelected(IReadOnlyGroup group)
        {
            // Nothing to do
            // The selected Device type is now set inside HostEngine
        }
    }
}
