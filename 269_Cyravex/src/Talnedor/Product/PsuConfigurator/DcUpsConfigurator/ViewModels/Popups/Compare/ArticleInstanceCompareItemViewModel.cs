/*
 * Adapts one Article for the compare grid. The base item is built from the article's Mlfb and
 * Type, and the article number is read straight from the article. The single price stays null
 * until UpdateSinglePrice supplies commercial data.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups.Compare
{
    [System.Diagnostics.DebuggerDisplay("ArticleNumber={ArticleNumber}, Text={Text}, Properties-Count={Properties.Count}, IsInvalid={IsValidToCompare}")]
    internal class ArticleInstanceCompareItemViewModel : BaseArticleCompareItemViewModel
    {
        private CommercialData _commercialData;
        private CommercialData CommercialData
        {
            get
            {
                return _commercialData;
            }
            set
            {
                // A non-null value equal to the current one is skipped; null is always assigned.
                if (value != null && _commercialData == value)
                {
                    return;
                }

                _commercialData = value;
            }
        }

        /// <summary>
        /// compareItem is dereferenced before the base constructor runs, so it must not be null.
        /// </summary>
        public ArticleInstanceCompareItemViewModel(Article compareItem) : base(new CatalogItem
            (
                compareItem.Mlfb,
                string.Empty,
                compareItem.Type,
                "Article"
            ))
        {
            ArticleCompareItem = compareItem;
        }
        
        public Article ArticleCompareItem { get; }

        public override string ArticleNumber
        {
            get
            {
                return ArticleCompareItem.Mlfb;
            }
        }

        public override string SinglePrice
        {
            get
            {
                // Formats the price for a quantity of 1 in the commercial data's currency.
                return CommercialData != null ? CurrencyHelper.GetDisplayedPrize(CommercialData.Currency, CommercialData.GetPrice(1), false, true) : null;
            }
        }
        public void UpdateSinglePrice(CommercialData commercialData)
        {
            CommercialData = commercialData;
            // Notifies even when the setter skipped an equal value, so the view always re-reads
            // SinglePrice.
            RaisePropertyChanged(nameof(SinglePrice));
        }
    }
}
