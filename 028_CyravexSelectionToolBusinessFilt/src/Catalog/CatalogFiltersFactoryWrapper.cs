/*
 * Exposes the static CatalogFiltersFactory through the ICatalogFiltersFactory interface. It holds
 * the feature and product services given at construction and forwards them on every call, so
 * callers need not pass them.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog
{
    public class CatalogFiltersFactoryWrapper : ICatalogFiltersFactory
    {
        private readonly IFeatureService _featureService;
        private readonly IProductService _productService;
        public CatalogFiltersFactoryWrapper(IFeatureService featureService, IProductService productService)
        {
            _featureService = featureService;
            _productService = productService;
        }

        /// <summary>
        /// Behaves exactly like the static factory, including a new filter per call.
        /// </summary>
        public ICatalogFilter GetCatalogFilter(string deviceTypeId, CatalogItem catalogItem)
        {
            return CatalogFiltersFactory.GetCatalogFilter(deviceTypeId, catalogItem, _productService);
        }

        public IEnumerable<ICatalogFilter> GetCatalogFeatureFilters()
        {
            return CatalogFiltersFactory.GetCatalogFeatureFilters(_featureService);
        }
    }
}
