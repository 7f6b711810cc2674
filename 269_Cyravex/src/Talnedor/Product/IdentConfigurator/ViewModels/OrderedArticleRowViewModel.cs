/*
 * Represents one row in a list of articles. A text option holds the article number and a yes/no
 * option marks whether the article is ordered. A description for that article is looked up through
 * the product service.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

public class OrderedArticleRowViewModel : ListElementViewModel
{
    private readonly IProductService _productService;

    public OrderedArticleRowViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel,
        IProductService productService)
        : base(core, listElementModel)
    {
        _productService = productService;
    }

    /// <summary>
    /// The flags mark this value as the row's sort key as well as an article number.
    /// </summary>
    [UserSelectionTextOption("ArticleMlfb", OptionStringDisplayTypes.SortKey | OptionStringDisplayTypes.ArticleMlfb)]
    public TextOptionViewModel ArticleMlfbOption { get; set; }

    /// <summary>
    /// Recomputed on each read. A null DescriptionInIdentConfigurator property gives null;
    /// otherwise the description comes back in the core's current culture.
    /// </summary>
    public string Description =>
        _productService.GetArticlePropertyValue(ArticleMlfbOption.SelectedValue, "DescriptionInIdentConfigurator").IsNull
            ? null
            : _productService.GetDescription(ArticleMlfbOption.SelectedValue, Core.LocaleAppComponent.CurrentCulture,
                "DescriptionInIdentConfigurator");

    [UserSelectionBoolOption("ArticleOrdered")]
    public YesNoOptionViewModel ArticleOrderedOption { get; set; }
}
