/*
 * Decides whether a module's order number may be plugged into a slot of one device. It asks the
 * product service for filtered catalog items and collects every article number reachable from
 * them. The product service, solution graph and device are fixed at construction, so every check
 * runs against that one device. A check builds a root catalog item for the device type, walks the
 * filtered tree lazily, and stops at the first matching number.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using JetBrains.Annotations;

namespace Cyravex.Business.SelectionTool.Specific
{
    /// <summary>
    /// This class wraps the default filtering in <see cref="ProductServicePartStrategyRules"/>,
    /// which is heavily used throughout the app, and may be used to extend std filtering.
    /// </summary>
    public class CatalogFilterWrapper
    {
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly Device _device;

        public CatalogFilterWrapper(IProductService productService, ISolutionGraph solutionGraph, Device device)
        {
            _productService = productService;
            _solutionGraph = solutionGraph;
            _device = device;
        }

        public bool CanPlugInto([NotNull] Slot slot, [NotNull] Module module)
        {
            return CanPlugInto(slot, module.Mlfb);
        }
        
        public bool CanPlugInto([NotNull] Slot slot, [NotNull] string moduleMlfb)
        {
            var root = new CatalogItem(_device.DeviceTypeId, "", null, null, null)
            {
                Source = _device.ProductType,
            };
            
            var deviceCatalogPosition = _productService.GetDeviceCatalogPosition(_device.DeviceTypeId);
            root.Position = deviceCatalogPosition;
            // Contains runs over a lazy sequence, so catalog branches after the first match are
            // never queried, while a number that is not there walks the whole tree.
            return GetFilteredMlfbs(slot, root).Contains(moduleMlfb);
        }

        public IEnumerable<string> GetFilteredMlfbs([NotNull] Slot slot, [NotNull] CatalogItem rootItem)
        {
            var filteredItems = _productService.GetFilteredItems(slot, _device, _solutionGraph, rootItem);

            foreach (var item in filteredItems)
            {
                // Non-article items act as folders: the same slot filter runs again with the item
                // as the new root. Nesting depth is therefore unbounded, and each level costs one
                // service call.
                if (item.IsArticle)
                {
                    yield return item.Mlfb;
                }
                else
                {
                    var mlfbs = GetFilteredMlfbs(slot, item);
                    foreach (var mlfb in mlfbs)
                    {
                        yield return mlfb;
                    }
                }
            }
        }
    }
}
