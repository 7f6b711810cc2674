/*
 * Carries the source a search came from, fixed at construction, together with a result that can be
 * set later.
 */
using Cyravex.TstCloud.Business.Web.Models.Search;

namespace Cyravex.SelectionTool.Product.ProductSearch.ValueObjects
{
  class SearchContext
  {
    #region Constructors

    public SearchContext(SearchSources source)
    {
      Source = source;
    }

    #endregion

    #region Properties
    public AdvancedSearchResult SearchResult { get; set; }
    public SearchSources Source { get; }

    #endregion
  }
}
