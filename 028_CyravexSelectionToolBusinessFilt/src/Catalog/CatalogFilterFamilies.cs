/*
 * Filters catalog items for device families by handing every call unchanged to an
 * AppModeCatalogFilter, so the result depends entirely on the application mode given at
 * construction.
 */
using System.Collections.Generic;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Catalog.PropertyFilters;

namespace Cyravex.SelectionTool.Business.Filters.Catalog
{
    internal class CatalogFilterFamilies : ICatalogFilter
    {
        private readonly AppModeCatalogFilter _filter;

        /// <summary>
        /// The inner filter is built once here and reused for every GetFilterItems call.
        /// </summary>
        public CatalogFilterFamilies(IApplicationMode applicationMode)
        {
            _filter = new AppModeCatalogFilter(applicationMode);
        }

        public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
            CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
        {
            return _filter.GetFilterItems(slot, device, solutionGraph, parentCatalogItem, catalogList, productService);
        }
    }
}
