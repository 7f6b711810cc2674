/*
 * Builds a popup list of article rows and then fills in their prices. The constructor resolves the
 * product, locale and commercial services from the service locator and creates one row per given
 * article, showing its Mlfb and article text. It then asks the commercial service for data on
 * those article numbers and passes OnCommercialCallback to receive it. The callback matches the
 * returned data to rows by number and sets each matched row's price.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups.Details;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups
{
    internal class AssistantArticlesPopupViewModel : BasePopupViewModel
    {
        private ObservableCollection<ArticleViewModel> _articles;

        public AssistantArticlesPopupViewModel(IEnumerable<IArticle> articles)
        {
            var productService = ServiceLocator.Current.GetInstance<IProductService>();
            var localeAppComponent = ServiceLocator.Current.GetInstance<Base.Locale.ILocaleAppComponent>();
            var commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
            // Each row's text comes from one GetArticleText call per article in the culture
            // current at construction, so a later culture change does not update these rows.
            Articles.AddRange(articles.Select(article => new ArticleViewModel(article.Mlfb,
                productService.GetArticleText(article.Mlfb, localeAppComponent.CurrentCulture))));

            // The request is made only after every row exists, so the callback can match data
            // against the full Articles collection.
            commercialService.GetCommercialDataAsync(Articles.Select(article => article.ArticleNumber),
                OnCommercialCallback);
        }

        /// <summary>
        /// The collection is created on first access, which is the AddRange in the constructor, so
        /// the constructor and the view share one instance.
        /// </summary>
        public ObservableCollection<ArticleViewModel> Articles => _articles ??= [];

        private void OnCommercialCallback(IEnumerable<Business.SelectionTool.Model.CommercialData> data)
        {
            // Any sequence is copied to a list once; a null one is treated as empty and no price
            // is set.
            var commercialDatas = data?.ToList() ??
                                  [];

            if (!commercialDatas.Any()) return;

            foreach (var article in Articles)
            {
                // If several entries share an Mlfb, the first one wins. Rows with no matching
                // entry keep whatever price they already had.
                var commercial = commercialDatas.FirstOrDefault(d => d.Mlfb == article.ArticleNumber);
                if (commercial == null) continue;
                article.SinglePrice = CurrencyHelper.GetDisplayedPrize(commercial.Currency, commercial.GetPrice(1));
            }
        }
    }
}
