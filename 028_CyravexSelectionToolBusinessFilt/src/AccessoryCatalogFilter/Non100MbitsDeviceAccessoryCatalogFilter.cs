/*
 * Filters accessories for a remote-network device by the Tap104 exclusion rules. The rules are
 * keyed on the device's own first unplugged article rather than on the parent catalog item.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter
{
    internal class Non100MbitsDeviceAccessoryCatalogFilter : IAccessoryCatalogFilter
    {
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly Device _device;

        public Non100MbitsDeviceAccessoryCatalogFilter(IProductService productService, ISolutionGraph solutionGraph, Device device)
        {
            _productService = productService;
            _device = device;
            _solutionGraph = solutionGraph;
        }

        public IEnumerable<CatalogItem> GetFilteredItems(CatalogItem parent, IEnumerable<CatalogItem> items)
        {
            var article = _device.GetArticlesUnplugged<Article>(_solutionGraph).FirstOrDefault();
            // A device with no unplugged article gets an empty list, so no accessories are offered
            // at all rather than the unfiltered items. The article is looked up again on every
            // call.
            if (null == article)
                return new List<CatalogItem>();

            return FilterHelperScalanceTap104.FilterExcludedScalanceTap104(article.Mlfb, items, _productService);
        }
    }
}
