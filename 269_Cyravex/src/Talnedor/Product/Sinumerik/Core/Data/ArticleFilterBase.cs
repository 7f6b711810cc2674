/*
 * Keeps only the items whose provider search text contains the lower-cased query, and returns the
 * input unchanged for a null or empty query.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data
{
    internal abstract class ArticleFilterBase : ICatalogFilter
    {
        private readonly ISinumerikSearchTextProvider _dataProvider;

        protected ArticleFilterBase(ISinumerikSearchTextProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        public virtual IEnumerable<string> FilterItems(IEnumerable<string> items, string searchText)
        {
            if (!string.IsNullOrEmpty(searchText))
            {
                var lowerSearchText = searchText.ToLowerInvariant();
                // Contains is ordinal, so matching ignores case only when the provider returns
                // lower-case text; evaluation is deferred until enumeration.
                items = items.Where(p => _dataProvider.GetSearchTexts(p).Contains(lowerSearchText));
            }

            return items;
        }
    }
}
