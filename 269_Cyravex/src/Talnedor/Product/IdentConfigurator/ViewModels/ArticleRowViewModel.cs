/*
 * View model for one article row, exposing a count option and an article number option.
 * Description looks up the selected article number in the product service. It returns null when
 * the article has no DescriptionInIdentConfigurator property value. Otherwise it returns the
 * localized text from that column.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels
{
    public class ArticleRowViewModel : ListElementViewModel
    {
        private readonly IProductService _productService;

        public ArticleRowViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel, 
            IProductService productService) : base(core, listElementModel)
        {
            _productService = productService;
        }

        [UserSelectionIntegerOption("ArticleCount", NumberOptionDisplayTypes.TextBox)]
        public NumberOptionViewModel ArticleCountOption { get; set; }

        [UserSelectionTextOption("ArticleMlfb", OptionStringDisplayTypes.LabelWithArticleNo)]
        public TextOptionViewModel ArticleMlfbOption { get; set; }

        /// <summary>
        /// The text is looked up again on every read and is not cached. It follows the current
        /// culture at the moment the binding reads it.
        /// </summary>
        public string Description
        {
            get
            {
                //  Zusatztexte besitzen andere Spalten für die Beschreibung
                if (_productService.GetArticlePropertyValue(ArticleMlfbOption.SelectedValue, "DescriptionInIdentConfigurator").IsNull)
                    return null;
                // The same column name used in the null check selects which description text is
                // returned.
                return _productService.GetDescription(ArticleMlfbOption.SelectedValue,
                    Core.LocaleAppComponent.CurrentCulture, "DescriptionInIdentConfigurator");
            }
        }
    }
}
