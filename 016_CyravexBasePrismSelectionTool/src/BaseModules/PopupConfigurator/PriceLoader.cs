/*
 * Fills in ArticlePrice and CommercialData on article view models using the commercial service,
 * and re-raises the service's mall-connection changes. LoadPricesFor clears the prices when the
 * user is not a member. Otherwise it requests commercial data for all articles and writes the
 * display strings in the callback. Dispose removes the event subscription made in the constructor.
 */
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;

public class PriceLoader : IDisposable
{
    /// <summary>
    /// Text ids that are resolved through the text provider, not display text themselves.
    /// </summary>
    private const string PriceOnDemand = "PsuConfigurator.PriceOnDemand";
    private const string PriceNotFound = "Order.MasterView.PriceNotFound";

    private readonly ICommercialService _commercialService;
    private readonly ITextProvider<string> _textProvider;

    public PriceLoader(ICommercialService commercialService, ITextProvider<string> textProvider)
    {
        _commercialService = commercialService;
        _textProvider = textProvider;
        _commercialService.MallConnectionChanged += OnMallConnectionChanged;
    }

    /// <summary>
    /// Runs as the callback of GetCommercialDataAsync. Each article is matched to the first
    /// commercial entry whose Article equals its own.
    /// </summary>
    private void UpdatePricesOfArticles(IEnumerable<CommercialData> commercialData, IEnumerable<ArticleViewModel> articles)
    {
        Console.WriteLine("UpdatePricesOfArticles" + GetHashCode());
        // A null result becomes an empty list, so every article then lands in the price-on-demand
        // branch.
        var commercialDataList = commercialData?.ToList() ?? new List<CommercialData>();
        foreach (var article in articles)
        {
            var commercialDataForArticle = commercialDataList.FirstOrDefault(data => data.Article == article.Article);
            if (commercialDataForArticle == null)
            {
                article.ArticlePrice = _textProvider.GetText(PriceOnDemand);
            }
            else if (article.Children.Count == 0)
            {
                // For a leaf article (one with no children), a missing price shows the not-found
                // text, and the continue skips setting CommercialData.
                if (!commercialDataForArticle.PriceFound)
                {
                    article.ArticlePrice = _textProvider.GetText(PriceNotFound);
                    continue;
                }

                // If ShowPrice is false, the on-demand text replaces the amount. Otherwise the
                // value from GetPrice(1) is formatted with its currency.
                article.ArticlePrice = commercialDataForArticle.ShowPrice
                    ? CurrencyHelper.GetDisplayedPrize(commercialDataForArticle.Currency, commercialDataForArticle.GetPrice(1), false, false, false)
                    : _textProvider.GetText(PriceOnDemand);
            }
            else
            {
                // For an article with children, a GetPrice(1) value within double.Epsilon of zero
                // shows an empty string. PriceFound and ShowPrice are not checked in this branch.
                article.ArticlePrice = Math.Abs(commercialDataForArticle.GetPrice(1)) < double.Epsilon
                    ? string.Empty
                    : CurrencyHelper.GetDisplayedPrize(commercialDataForArticle.Currency, commercialDataForArticle.GetPrice(1), false, false, false);
            }

            // Unmatched articles reach this line with a null match, so their CommercialData
            // becomes null.
            article.CommercialData = commercialDataForArticle;
        }
    }

    public void LoadPricesFor(IEnumerable<ArticleViewModel> psuArticles)
    {
        if (!_commercialService.IsMember())
        {
            foreach (var articlePresentation in psuArticles)
            {
                articlePresentation.ArticlePrice = string.Empty;
            }

            return;
        }

        // Materialised once so the callback updates the same view model instances that were passed
        // in.
        var psuArticlesList = psuArticles.ToList();
        var articles = psuArticlesList.Select(psuArticle => psuArticle.Article);
        // Prices are written only when the service invokes this callback with the data.
        _commercialService.GetCommercialDataAsync(articles, commercialData => UpdatePricesOfArticles(commercialData, psuArticlesList));
    }

    /// <summary>
    /// Passes the service's event on to this loader's own subscribers.
    /// </summary>
    private void OnMallConnectionChanged()
    {
        MallConnectionChanged?.Invoke();
    }

    public bool IsMallMember()
    {
        return _commercialService.IsMember();
    }

    public event Action MallConnectionChanged;

    public void Dispose()
    {
        _commercialService.MallConnectionChanged -= OnMallConnectionChanged;
    }
}
