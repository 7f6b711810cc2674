/*
 * Filters a list of article numbers through a contactor-type filter and then matches search text,
 * case-insensitively, against each number and its localized article text. Article texts come from
 * the product service once per number and are cached in lowercase until ClearCache is called. If
 * nothing in the filtered set matches, the search falls back to the whole unfiltered input list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2;

internal class ArticleSearch
{
    private readonly ContactorTypeFilter _contactorTypeFilter;
    private readonly ILocaleAppComponent _localeAppComponent;
    /// <summary>
    /// Keyed by the raw article number; the value holds the lowercased number and lowercased
    /// description. Culture is not part of the key, so a description keeps the culture it was first
    /// fetched in until ClearCache.
    /// </summary>
    private readonly Dictionary<string, Tuple<string, string>> _mlfbCache = new();
    private readonly IProductService _productService;
    public ArticleSearch(IProductService productService, ILocaleAppComponent localeAppComponent)
    {
        _productService = productService;
        _localeAppComponent = localeAppComponent;
        _contactorTypeFilter = new ContactorTypeFilter(productService);
    }

    public void ClearCache()
    {
        this._mlfbCache.Clear();
    }
    private bool IsMatchForSearch(string searchText, string mlfb)
    {
        (string mlfbText, string description) = this.NormalizeForSearch(mlfb);

        if (mlfbText.Contains(searchText))
        {
            return true;
        }

        if (description.Contains(searchText))
        {
            return true;
        }

        return false;
    }

    private Tuple<string, string> NormalizeForSearch(string text)
    {
        if (!this._mlfbCache.TryGetValue(text, out Tuple<string, string>? result))
        {
            string description = this._productService.GetArticleText(text, this._localeAppComponent.CurrentCulture);

            // Both parts are lowercased with the invariant culture so they compare with the search
            // text, which Search lowercases the same way.
            result = new Tuple<string, string>(text.ToLowerInvariant(), description.ToLowerInvariant());
            this._mlfbCache.Add(text, result);
        }

        return result;
    }

    public IEnumerable<string> Search(string searchText, IEnumerable<string> mlfbs)
    {
        // Materialized once so the input is enumerated a single time and the same list can be
        // reused for the fallback search.
        List<string> filteredMlfbs = mlfbs.ToList();

        IEnumerable<string> fittering = _contactorTypeFilter.ApplyFilter(filteredMlfbs);

        // Null, empty or whitespace search text skips text matching and returns the filtered set
        // unchanged.
        if (string.IsNullOrWhiteSpace(searchText))
        {
            return fittering;
        }

        string normalizedSearchText = searchText.ToLowerInvariant();

        List<string> foundItems = fittering.Where(m => IsMatchForSearch(normalizedSearchText, m)).ToList();

        if (!foundItems.Any())
        {
            // If no items found within the filter, search in all items
            foundItems = filteredMlfbs.Where(m => IsMatchForSearch(normalizedSearchText, m)).ToList();
        }

        return foundItems;
    }
}
