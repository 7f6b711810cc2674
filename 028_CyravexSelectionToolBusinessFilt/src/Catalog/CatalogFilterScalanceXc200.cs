/*
 * Filters the catalog for a device by the first unplugged rack it holds. The SFP media-module
 * folder is always gated by rack group. Inside the accessories folder with a rack present, PSU
 * items are filtered and then either one conformal-coating C-plug is dropped or only C-plug and
 * allowed TAP104 items are kept. Elsewhere, the excluded-SFP helper runs instead.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterScalanceXc200 : CatalogFilterScalanceBase
{
  private const string ScalanceXc200WithPlugableModulesArticleGroup = "ScalanceXc200WithPlugableModules";

  public override IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
  {
    Rack infrastructure = device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault();
    // The lambda reads infrastructure when the query runs, so a missing rack hides the SFP folder.
    catalogList = catalogList.Where((CatalogItem item) => CheckForPlugableModulesFolder(infrastructure, item, productService));
    if (IsAccessoriesFolder(parentCatalogItem) && infrastructure != null)
    {
      catalogList = FilterHelperScalance.FilterOutPsu100E(productService, catalogList, infrastructure.Mlfb);
      // Racks whose number starts with this prefix keep all other items and lose only the first
      // conformal-coating C-plug article in that list.
      if (infrastructure.Mlfb.StartsWith("6GK5206-2"))
      {
        return catalogList.Where((CatalogItem item) => !item.Mlfb.Equals(Mlfbs.Cplugs.WithConformalCoating.FirstOrDefault()));
      }

      return FilterForCPlugArticles(catalogList, productService, infrastructure.Mlfb);
    }

    // Outside the accessories branch, or with no rack, the rack number passed on may be null.
    catalogList = FilterHelperSfp.FilterExcludedSfp(infrastructure?.Mlfb, catalogList, productService);
    return catalogList;
  }

  private IEnumerable<CatalogItem> FilterForCPlugArticles(IEnumerable<CatalogItem> catalogList, IProductService productService, string rack)
  {
    // An item stays if it is in the CPlug group or the TAP104 helper allows it for this rack.
    return catalogList.Where((CatalogItem item) => productService.IsMemberOfArticleGroup(item.Mlfb, "CPlug") || FilterHelperScalanceTap104.ShowScalanceTap104(rack, item.Mlfb, productService));
  }

  private bool CheckForPlugableModulesFolder(Article rack, CatalogItem catalogItem, IProductService productService)
  {
    if (catalogItem.IsFolder && catalogItem.Id == "MediaModulesSfp")
    {
      return rack != null && productService.IsMemberOfArticleGroup(rack.Mlfb, "ScalanceXc200WithPlugableModules");
    }

    return true;
  }
}
