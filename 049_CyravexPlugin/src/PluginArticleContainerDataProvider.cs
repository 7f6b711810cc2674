using System.Globalization;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Base class for attached article-container-data providers.
    /// </summary>
    [PublicAPI]
    public abstract class PluginArticleContainerDataProvider
    {
        /// <summary>
        ///   Returns a specific text for an <see cref="IReadOnlyArticleContainer" />.
        /// </summary>
        /// <returns>The text.</returns>
        public abstract string GetText(IReadOnlyArticleContainer articleContainer, CultureInfo culture);
    }
}
