using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>
///     The catalog filter for Scalance, XRxxx and XCMxxxx
/// </summary>
internal class CatalogFilterScalanceX300 : CatalogFilterScalanceBase
{
    /// <summary>
    ///     Gets all filter items for SCALANCE Switches
    /// </summary>
    /// <param name="slot">Current slot.</param>
    /// <param name="device">Current device.</param>
    /// <param name="solutionGraph">Current solution graph.</param>
    /// <param name="parentCatalogItem">Parent catalog item.</param>
    /// <param name="catalogList">Complete catalog list.</param>
    /// <param name="productService">Service to access the product it.</param>
    /// <returns>List of catalog items</returns>
    public override IEnumerable<CatalogItem> GetFilterItems(Slot? slot, Device device, ISolutionGraph? solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        // Same central-rack lookup as the base; null when the device has no central rack.
        var baseDevice = device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault(rack => rack.RackType == "Central")?.Mlfb;
        var filteredItems = FilterByModular(productService, catalogList, baseDevice);

        // Conformal coating check is even valid for Scalance.
        filteredItems = FilterByConformalCoating(filteredItems, baseDevice, productService);

        filteredItems = FilterHelperScalanceTap104.FilterExcludedScalanceTap104(baseDevice, filteredItems, productService);

        // Base chain adds the exclusion lists and XR folder handling but skips the accessories
        // folder branch of the base GetFilterItems.
        return base.GetFilterCatalogItems(filteredItems, baseDevice, parentCatalogItem, productService);
    }

    private IEnumerable<CatalogItem> FilterByModular(IProductService productService, IEnumerable<CatalogItem> catalogList, string switchMlfb)
    {
        // Non-modular switches keep the full catalog.
        if (!productService.GetArticlePropertyValue(switchMlfb, "IsModular").AsBool())
        {
            return catalogList;
        }

        // On modular switches this single MLFB is removed from the catalog.
        const string scalanceXc208 = "6GK5991-2AH00-8AA0";
        return catalogList.Where(x => x.Mlfb != scalanceXc208);
    }
}
