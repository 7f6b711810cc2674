using System.Collections.Generic;
using System.Globalization;

namespace Cyravex.Plugin
{
    /// <summary>
    ///   Base class for maker-specific article data providers.
    /// </summary>
    [PublicAPI]
    public abstract class PluginArticleDataProvider
    {
        /// <summary>
        ///   Returns the graphic to be shown on an article (e.g. package of an article) for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">MLFB to get the graphic for.</param>
        /// <param name="culture">Culture the graphic is requested for.</param>
        /// <returns>Article graphic.</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public abstract object GetArticleGraphic(string mlfb, CultureInfo culture);

        /// <summary>
        /// Returns the graphic to be shown on an article (e.g. package of an article) for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">MLFB to get the graphic for.</param>
        /// <param name="culture">Culture the graphic is requested for.</param>
        /// <param name="articles">Articles to which parameters of MLFB are compared to.</param>
        /// <returns>Article graphic.</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public abstract object GetArticleGraphic(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles);

        /// <summary>
        ///   Returns the text representing an article for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">MLFB to get the text for.</param>
        /// <param name="culture">Culture the text is requested for.</param>
        /// <returns>Article text.</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public abstract string GetArticleText(string mlfb, CultureInfo culture);

        /// <summary>
        /// Returns the text representing an article for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">MLFB to get the text for.</param>
        /// <param name="culture">Culture the text is requested for.</param>
        /// <param name="articles">Articles to which parameters of MLFB are compared to.</param>
        /// <returns>Article text.</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public abstract string GetArticleText(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles);

        /// <summary>
        ///   Returns the short text representing an article for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">MLFB to get the text for.</param>
        /// <param name="culture">Culture the text is requested for.</param>
        /// <returns>Article text.</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public abstract string GetArticleTextShort(string mlfb, CultureInfo culture);


        /// <summary>
        /// Returns the short text representing an article for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">MLFB to get the text for.</param>
        /// <param name="culture">Culture the text is requested for.</param>
        /// <param name="articles">Articles to which parameters of MLFB are compared to.</param>
        /// <returns>Article text.</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public abstract string GetArticleTextShort(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles);

        /// <summary>
        ///   Returns the thumbnail to be shown for an article representing for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">MLFB to get the text for.</param>
        /// <param name="culture">Culture the text is requested for.</param>
        /// <returns>Thumbnail ( maximum height/width 30px).</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public abstract object GetArticleThumbnailGraphic(string mlfb, CultureInfo culture);

        /// <summary>
        /// Returns the thumbnail to be shown for an article representing for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">MLFB to get the text for.</param>
        /// <param name="culture">Culture the text is requested for.</param>
        /// <param name="articles">Articles to which parameters of MLFB are compared to.</param>
        /// <returns>Thumbnail ( maximum height/width 30px).</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public abstract object GetArticleThumbnailGraphic(string mlfb, CultureInfo culture, IEnumerable<IReadOnlyArticle> articles);

        /// <summary>
        ///   Returns information about the manufacturer for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns>Maker-specific information.</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public abstract MakerInfo GetMakerInfo(string mlfb);

        /// <summary>
        /// Returns information about the manufacturer for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="articles">Articles to which parameters of MLFB are compared to.</param>
        /// <returns>Maker-specific information.</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public virtual MakerInfo GetMakerInfo(string mlfb, IEnumerable<IReadOnlyArticle> articles)
        {
            // The default ignores the articles and uses only the MLFB lookup. Providers whose MLFB
            // is not unique should override this.
            return GetMakerInfo(mlfb);
        }

        /// <summary>
        /// Returns information about networks the specified article supports.
        /// </summary>
        /// <param name="article"><see cref="IReadOnlyArticle"/> of this module.</param>
        /// <returns>Network-specific information.</returns>
        /// <remarks>This method is called frequently and should be quick.</remarks>
        public abstract IEnumerable<NetworkInfo> GetNetworkInfos(IReadOnlyArticle article);

        /// <summary>
        /// Gets the NetworkInterfaceDefinitions
        /// </summary>
        /// <returns>All possible NetworkInterfaceDefinition in plugin</returns>
        public abstract IEnumerable<NetworkInterfaceDefinition> GetNetworkInterfaceDefinitions();

        /// <summary>
        /// Gets the Siemens Mall availablity text for this module.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The localized text or NULL if not availabe</returns>
        public virtual string GetSiemensMallAvailabilityText(string mlfb, CultureInfo culture)
        {
            // Null means no availability text, and likewise null from GetUrl means no catalog
            // link.
            return null;
        }

        /// <summary>
        /// Returns an url for online product catalogs for a specified MLFB.
        /// </summary>
        /// <param name="mlfb">MLFB.</param>
        /// <returns>Url for a online product catalog.</returns>
        public virtual string GetUrl(string mlfb)
        {
            return null;
        }
    }
}
