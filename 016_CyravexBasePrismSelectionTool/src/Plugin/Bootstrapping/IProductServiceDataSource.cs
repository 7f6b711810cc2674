namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping
{
    using System.Collections.Generic;
    using System.Globalization;
    using Cyravex.Business.SelectionTool.Model;
    using static Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData;
    using Cyravex.Plugin;

    /// <summary>
    /// Builds display texts, maker data, network details and links for articles, keyed by their
    /// mlfb string.
    /// </summary>
    public interface IProductServiceDataSource
    {
        /// <summary>
        /// Get the formatted Text of the given <see cref="ArticleContainer"/>.
        /// </summary>
        /// <param name="articleContainer">The <see cref="ArticleContainer"/> to build the Text for.</param>
        /// <param name="culture"><see cref="CultureInfo"/> for which the Text should be built.</param>
        /// <returns>Text of the given <paramref name="articleContainer"/>.</returns>
        string GetArticleContainterText(ArticleContainer articleContainer, CultureInfo culture);

        /// <summary>
        /// Get the formatted Text for the given <paramref name="mlfb"/>.
        /// </summary>
        /// <param name="mlfb"><see cref="Article"/>.Mlfb for which the Text should be built.</param>
        /// <param name="culture"><see cref="CultureInfo"/> for which the Text should be built.</param>
        /// <returns>Text of the given <paramref name="mlfb"/>.</returns>
        string GetArticleText(string mlfb, CultureInfo culture);

        /// <summary>
        /// Get the short formatted Text for the given <paramref name="mlfb"/>.
        /// </summary>
        /// <param name="mlfb"><see cref="Article"/>.Mlfb for which the Text should be built.</param>
        /// <param name="culture"><see cref="CultureInfo"/> for which the Text should be built.</param>
        /// <returns>Text of the given <paramref name="mlfb"/>.</returns>
        string GetArticleTextShort(string mlfb, CultureInfo culture);

        /// <summary>
        /// Get the maker information as a <see cref="MakerInfo"/> for the given <paramref name="mlfb"/>.
        /// </summary>
        /// <param name="mlfb">Unique identifier for the Article.</param>
        /// <returns>MakerInformation as <see cref="MakerInfo"/>.</returns>
        MakerInfo GetMakerInfo(string mlfb);

        /// <summary>
        /// Get the networkgraphics fot the given <paramref name="device"/>.
        /// </summary>
        /// <param name="device"><see cref="Device"/> to get the network graphics for.</param>
        /// <returns>Complete information for network graphics as <see cref="PluginNetworkGraphicsInfo"/>.</returns>
        PluginNetworkGraphicsInfo GetNetworkGraphic(Device device);

        /// <summary>
        /// Get the network interface information.
        /// </summary>
        /// <param name="mlfb">Unique identifier for the Article.</param>
        /// <returns>Information for network interface.</returns>
        IEnumerable<NetworkInterface> GetNetworkInterfaces(string mlfb);

        /// <summary>
        /// Returns the localized text to display Siemens Mall availability of articles.
        /// </summary>
        /// <param name="mlfb">Unique identifier for the Article.</param>
        /// <param name="culture"><see cref="CultureInfo"/> for which the text should be built.</param>
        string GetSiemensMallAvailabilityText(string mlfb, CultureInfo culture);

        /// <summary>
        /// Get url for article.
        /// </summary>
        /// <param name="mlfb"><see cref="Article"/>.Mlfb for which the url should be build.</param>
        /// <returns>Url of the given <paramref name="mlfb"/>.</returns>
        string GetUrl(string mlfb);
    }
}
