using System.Globalization;

namespace Cyravex.Plugin
{
    /// <summary>
    ///   Base class for all catalog groupings.
    /// </summary>
    [PublicAPI]
    public abstract class CatalogGrouping : Catalog
    {
        /// <summary>
        /// Title text for the grouping in the given culture.
        /// </summary>
        public abstract string GetTitle(CultureInfo cultureInfo);
    }
}
