/*
 * Base for compare entries that are articles; each subclass must supply an article number and a
 * single-price text.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;

public abstract class BaseArticleCompareItemViewModel : CompareItemViewModel
{
    protected BaseArticleCompareItemViewModel(CatalogItem compareItem) : base(compareItem) { }

    public abstract string ArticleNumber { get; }

    public abstract string SinglePrice { get; }
}
