/*
 * A grouping whose title comes from a plain text provider looked up by textId, instead of the base
 * class's localized product article text; the item membership used for filtering is inherited
 * unchanged.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SoftwarePackageConfigurator.ViewModels
{
    internal class DefaultGroupingViewModel : GroupingViewModel
    {
        private readonly string _textId;
        private readonly ITextProvider<string> _textProvider;

        /// <summary>
        /// The same textId goes to the base constructor and is kept here, so both title sources
        /// would resolve the same identifier.
        /// </summary>
        public DefaultGroupingViewModel(string textId, IEnumerable<ICatalogItem> items, IProductService productService, ILocaleAppComponent cultureService, ITextProvider<string> textProvider)
            : base(textId, items, productService, cultureService)
        {
            _textId = textId;
            _textProvider = textProvider;
        }

        /// <summary>
        ///     Provides text for the larger font group title.
        /// </summary>
        public override string Text => _textProvider.GetText(_textId);
    }
}
