/*
 * Article entry in the comparison, with its number taken from the catalog item's mlfb and a
 * formatted single price.
 */
using System.Diagnostics;

using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;

[DebuggerDisplay("ArticleNumber={ArticleNumber}, Text={Text}, Properties-Count={Properties.Count}, IsInvalid={IsValidToCompare}")]
public class ArticleViewModel : BaseArticleCompareItemViewModel
{
    private CommercialData _commercialData;

    public ArticleViewModel(CatalogItem compareItem) : base(compareItem) { }

    public override string ArticleNumber => CompareItem.Mlfb;

    /// <summary>
    /// Null until UpdateSinglePrice supplies commercial data; after that, the value of GetPrice(1)
    /// is formatted with its currency.
    /// </summary>
    public override string SinglePrice =>
        _commercialData != null
            ? CurrencyHelper.GetDisplayedPrize(_commercialData.Currency, _commercialData.GetPrice(1), false, true, false)
            : null;

    public void UpdateSinglePrice(CommercialData commercialData)
    {
        _commercialData = commercialData;
        // Notifies the view so the bound price refreshes.
        RaisePropertyChanged(nameof(SinglePrice));
    }
}
