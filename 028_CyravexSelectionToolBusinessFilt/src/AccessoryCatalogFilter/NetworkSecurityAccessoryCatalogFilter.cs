/*
 * Narrows a network security device's accessory list in three steps. It keeps articles plus four
 * named folders, then lets the Scalance accessory helper filter those for the device. Finally it
 * removes entries that the Tap104 helper excludes for the parent's article number.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter
{
    internal class NetworkSecurityAccessoryCatalogFilter : IAccessoryCatalogFilter
    {
        private readonly Device _device;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;

        public NetworkSecurityAccessoryCatalogFilter(Device device, IProductService productService, ISolutionGraph solutionGraph)
        {
            _device = device;
            _productService = productService;
            _solutionGraph = solutionGraph;
        }

        public IEnumerable<CatalogItem> GetFilteredItems(CatalogItem parent, IEnumerable<CatalogItem> items)
        {
            // Folder ids are compared exactly and case-sensitively, so any folder not listed is
            // dropped, while every article is kept at this stage. ToList fixes the selection
            // before the helpers run.
            var itemList = items.Where(ci => ci.IsArticle ||
                                             ci.Id == "Antennas" ||
                                             ci.Id == "AntennaCables" ||
                                             ci.Id == "NetworkSecuritySimpleAccessory" ||
                                             ci.Id == "NetworkSecurityScalanceMAcessory")
                                .ToList();
            var scalanceFiltered = ScalanceAccessoryFilterHelper.FilterScalanceCatalogItems(_productService, _solutionGraph, _device, itemList);
            return FilterHelperScalanceTap104.FilterExcludedScalanceTap104(parent.Mlfb, scalanceFiltered, _productService);
        }
    }
}
