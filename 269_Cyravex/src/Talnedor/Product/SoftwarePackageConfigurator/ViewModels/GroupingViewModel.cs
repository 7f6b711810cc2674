/*
 * Represents one named group of catalog items that the package list can be filtered by. Its title
 * is resolved from the product service as article text for the current culture. Membership is
 * tested against the item sequence given at construction. The catalog-item, info-command and
 * info-topic members return fixed empty values, so a group row exposes no item or info action.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows;
using Cyravex.Windows.Prism;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Cyravex.Talnedor.Product.SoftwarePackageConfigurator.ViewModels
{
    internal class GroupingViewModel : ViewModelBase
    {
        private readonly string _textId;
        /// <summary>
        /// Kept as the given sequence and enumerated again on every Contains call.
        /// </summary>
        private readonly IEnumerable<ICatalogItem> _items;
        private readonly IProductService _productService;
        private readonly ILocaleAppComponent _cultureService;

        public GroupingViewModel(string textId, IEnumerable<ICatalogItem> items, IProductService productService, ILocaleAppComponent cultureService)
        {
            _textId = textId;
            _items = items;
            _productService = productService;
            _cultureService = cultureService;
        }

        /// <summary>
        ///     Provides text for the larger font group title.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public virtual string Text => _productService.GetArticleText(_textId, _cultureService.CurrentCulture, null);

        /// <summary>
        /// Uses LINQ Contains, which uses the items' default equality. An item matches only if it
        /// equals one of the stored instances.
        /// </summary>
        public bool Contains(ICatalogItem catalogItem)
        {
            return _items.Contains(catalogItem);
        }

        [ExcludeFromCodeCoverage]
        public ICatalogItem CatalogItem => null;

        [ExcludeFromCodeCoverage]
        public DelegateCommand ShowInfoCommand => null;

        [ExcludeFromCodeCoverage]
        public bool HasInfoAsTopic => false;
    }
}
