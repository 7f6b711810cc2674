namespace Cyravex.Plugin
{
    public interface ICatalogFilter
    {
        /// <summary>
        /// Identifies the filter. Uniqueness is not enforced here.
        /// </summary>
        string Id { get; }

        /// <summary>
        ///   Checks value in the filtering entry.
        /// </summary>
        /// <param name="article">Current article in the filtering catalogue.</param>
        /// <param name="selection">Currently selected value in the filter.</param>
        /// <returns>True if the article match the criterium.</returns>
        bool IsMatch(PluginCatalogArticle article, IFilterValue selection)
        {
            // With the defaults, nothing matches, so a filter that doesn't override these hides
            // all items.
            return false;
        }

        bool IsMatch(PluginCatalogEntry entry, IFilterValue selection)
        {
            return false;
        }
    }
}
