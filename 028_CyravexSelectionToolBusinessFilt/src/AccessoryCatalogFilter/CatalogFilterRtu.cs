using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter
{
    /// <summary>
    /// Accessory filter for the CompactRtu device type.
    /// </summary>
    internal class CatalogFilterRtu : IAccessoryCatalogFilter
    {
        private const string AntennasCableForRtu3031CAndRtu3041CFolder = "AntennasCableForRTU3031CAndRTU3041C";

        private readonly Module _compactRtuArticle;
        private readonly IProductService _productService;

        public CatalogFilterRtu(ISolutionGraph solutionGraph, Device device, IProductService productService)
        {
            // The first unplugged module is captured when the filter is built; if the solution
            // graph changes later, the filter does not see it.
            _compactRtuArticle = device.GetArticlesUnplugged<Module>(solutionGraph).FirstOrDefault();
            _productService = productService;
        }

        /// <summary>
        /// Returns true for the antenna cable folder only when the RTU's article number
        /// matches. Every other id yields true.
        /// </summary>
        private bool IsAntennasCableFolderAllowedByRtuType(string catalogItemId)
        {
            if (catalogItemId == AntennasCableForRtu3031CAndRtu3041CFolder)
            {
                // If there is no RTU module, the null-conditional makes the comparison false
                // instead of throwing.
                return "6NH3112-5BB00-0XX0" == _compactRtuArticle?.Mlfb;
            }

            return true;
        }

        public IEnumerable<CatalogItem> GetFilteredItems(CatalogItem parent, IEnumerable<CatalogItem> items)
        {
            // Only items for which the predicate returns true are kept, so only a disallowed
            // antenna cable folder is removed before the Tap104 helper runs.
            var filteredItemsWithoutTap104 = items.Where(item => IsAntennasCableFolderAllowedByRtuType(item.Id)).ToList();

            return FilterHelperScalanceTap104.FilterExcludedScalanceTap104(parent.Mlfb, filteredItemsWithoutTap104,
                                                                           _productService);
        }
    }
}
