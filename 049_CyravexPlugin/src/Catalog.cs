using System.Collections;
using System.Collections.Generic;
using System.Globalization;


namespace Cyravex.Plugin
{
    /// <summary>
    /// Base class for all items contained in a <see cref="PluginCatalogFolder"/>.
    /// </summary>
    [PublicAPI]
    public abstract class Catalog : IEnumerable<Catalog>
    {
        /// <summary>
        /// Because this constructor is internal, only this assembly can derive directly from
        /// Catalog; plugins extend the public subclasses instead.
        /// </summary>
        internal Catalog()
        {
        }

        /// <summary>
        /// Both enumerators go through GetItems, so a foreach over any catalog item walks its
        /// direct children only.
        /// </summary>
        IEnumerator<Catalog> IEnumerable<Catalog>.GetEnumerator()
        {
            return GetItems().GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return GetItems().GetEnumerator();
        }

        /// <summary>
        /// Gets the items contained in this catalog item. This method is abstract since some implementations may not hold items.
        /// </summary>
        /// <returns>All items contained by this catalog item.</returns>
        public abstract IEnumerable<Catalog> GetItems();
    }

    /// <summary>
    /// Represents an article which should be shown in catalog.
    /// </summary>
    [PublicAPI]
    public class CatalogArticle : Catalog
    {
        /// <summary>
        /// The MLFB is stored without any check. IsEnabled defaults to false, so a new article is
        /// shown but cannot be selected until it is enabled.
        /// </summary>
        public CatalogArticle(string mlfb)
        {
            Mlfb = mlfb;
        }

        /// <summary>
        /// Indicates if this <see cref="CatalogArticle" /> is enabled.
        /// If disabled it is shown in the catalog, but selection of this is prohibited.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets the MLFB representing this article.
        /// </summary>
        public string Mlfb { get; }

        public override IEnumerable<Catalog> GetItems()
        {
            // Articles are leaves and never have children.
            yield break;
        }

        /// <summary>
        /// Returns the articles' text to be displayed in the catalog.
        /// </summary>
        /// <param name="culture">The culture which should be used for text retrieval.</param>
        /// <returns>The retrieved text.</returns>
        public virtual string GetText(CultureInfo culture)
        {
            // Null when no text is supplied.
            return null;
        }
    }

    /// <summary>
    /// The base class for a catalog-configurator.
    /// Items provided by this configurator will be shown in a platform catalog.
    /// The configurator can call the default bridge to configurator
    /// to adapt the output view depending on the user input.
    /// </summary>
    [PublicAPI]
    public abstract class CatalogConfigurator : Catalog
    {
        /// <summary>
        /// Filters are off by default. A subclass that overrides GetFilters should also set
        /// HasFilter to true.
        /// </summary>
        protected CatalogConfigurator()
        {
        }

        /// <summary>
        /// Lists all possible filters for this configurator.
        /// </summary>
        /// <returns>Possible filters.</returns>
        public virtual IEnumerable<ICatalogFilter> GetFilters()
        {
            yield break;
        }

        /// <summary>
        /// Indicates if this <see cref="CatalogConfigurator" /> has a filter.
        /// A filter can be selected by the user to display only available values matching this filter.
        /// </summary>
        public virtual bool HasFilter
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public abstract override IEnumerable<Catalog> GetItems();

        /// <summary>
        /// Returns title to be shown for the configurator.
        /// </summary>
        /// <param name="cultureInfo">The culture.</param>
        /// <returns>The title.</returns>
        public abstract string GetSubTitle(CultureInfo cultureInfo);

        /// <summary>
        /// Returns title to be shown for the configurator.
        /// </summary>
        /// <param name="cultureInfo">The culture.</param>
        /// <returns>The title.</returns>
        public abstract string GetTitle(CultureInfo cultureInfo);
    }

    /// <summary>
    ///   abstract class for a configuratoritem.
    /// </summary>
    public abstract class CatalogConfiguratorItem : Catalog, ICatalogConfiguratorItem
    {
        /// <summary>
        /// Min, Max and DefaultValue are not checked against each other here. Value is nullable, so
        /// null means no value has been chosen.
        /// </summary>
        public abstract IAccessoryConfigurator AccessoryConfigurator { get; }
        public abstract int DefaultValue { get; }

        public abstract string GetDescription(CultureInfo cultureInfo);

        public abstract string GetInformationUrl(CultureInfo cultureInfo);

        public abstract string GetSubTitle(CultureInfo cultureInfo);

        public abstract string GetTitle(CultureInfo cultureInfo);
        public abstract int Max { get; }
        public abstract int Min { get; }
        public virtual int? Value { get; set; }

        public virtual bool IsCheckBox { get; set; }
        public virtual object Graphic { get; set; }
        /// <summary>
        /// Sealed so configurator items always remain leaves.
        /// </summary>
        public sealed override IEnumerable<Catalog> GetItems()
        {
            yield break;
        }

        /// <summary>
        /// Unlike CatalogArticle, items start enabled.
        /// </summary>
        public virtual bool IsEnabled { get; set; } = true;
    }
}
