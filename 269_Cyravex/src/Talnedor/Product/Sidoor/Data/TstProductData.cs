/*
 * Adapts the product service to IProductData for Sidoor. Catalog, text and description lookups
 * pass straight through, with the locale component's current culture supplied at call time. Topic
 * checks go to InformationHelper along with the product and feature services.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Talnedor.Product.Sidoor.Data
{
    internal class TstProductData : IProductData
    {
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IFeatureService _featureService;
        private readonly IProductService _productService;

        public TstProductData(IProductService productService, ILocaleAppComponent localeAppComponent, IFeatureService featureService)
        {
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            _featureService = featureService;
        }

        public ICatalog GetCatalog(string catalogId) => _productService.GetCatalog(catalogId);

        /// <summary>
        /// The culture is read on every call, so a language switch affects the next lookup without
        /// rebuilding this object; the third argument is always null.
        /// </summary>
        public string GetText(string id) => _productService.GetArticleText(id, _localeAppComponent.CurrentCulture, null);

        public string GetDescription(string id) => _productService.GetDescription(id, _localeAppComponent.CurrentCulture, null);

        public bool HasTopic(string id) => InformationHelper.HasTopic(id, _productService, _featureService);
    }
}
