/*
 * Filters the catalog for a device by the first unplugged rack it holds. The step order is: the
 * FunctionExtender folder, then the SFP media-module folders, then the accessories folder. The
 * accessories step hands its work to ScalanceXC_300CatalogFilter, built from the product service,
 * the solution graph and the device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterScalanceXC_300 : CatalogFilterScalanceBase
{
  private const string Accessories = "Accessories_Folder";

  public override IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
  {
    // Null when the device has no unplugged rack; both filters then leave the list unchanged.
    Rack infrastructure = device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault();
    catalogList = FilterFunctionExctender(infrastructure?.Mlfb, catalogList, productService);
    catalogList = FilterSfpModules(infrastructure?.Mlfb, catalogList, productService);
    return FilterAccessoryFolder(solutionGraph, productService, catalogList, device, parentCatalogItem);
  }

  private static IEnumerable<CatalogItem> FilterAccessoryFolder(ISolutionGraph solutionGraph, IProductService productService, IEnumerable<CatalogItem> catalogItems, Device device, CatalogItem parentCatalogItem)
  {
    // Only the accessories folder gets the extra filter; every other parent returns the list after
    // the first two steps.
    if (parentCatalogItem.Id != "Accessories_Folder")
    {
      return catalogItems;
    }

    ScalanceXC_300CatalogFilter catalogFilter = new ScalanceXC_300CatalogFilter(productService, solutionGraph, device);
    return catalogFilter.GetFilteredItems(parentCatalogItem, catalogItems);
  }

  public static IEnumerable<CatalogItem> FilterFunctionExctender(string scalanceMlfb, IEnumerable<CatalogItem> catalogList, IProductService productService)
  {
    string functionExtenderFolder = "FunctionExtender";
    // A null or empty rack number keeps the list unchanged.
    if (string.IsNullOrEmpty(scalanceMlfb))
    {
      return catalogList;
    }

    if (!productService.IsMemberOfArticleGroup(scalanceMlfb, "ScalanceXCM332"))
    {
      // The FunctionExtender folder stays only for ScalanceXCM332 racks; every other known rack
      // loses it.
      return catalogList.Where((CatalogItem x) => x.Id != functionExtenderFolder);
    }

    return catalogList;
  }

  public static IEnumerable<CatalogItem> FilterSfpModules(string scalanceMlfb, IEnumerable<CatalogItem> catalogList, IProductService productService)
  {
    string mediaModulesSharedNamePart = "MediaModulesSfp";
    if (string.IsNullOrEmpty(scalanceMlfb))
    {
      return catalogList;
    }

    if (productService.IsMemberOfArticleGroup(scalanceMlfb, "ScalanceXCM332") || productService.IsMemberOfArticleGroup(scalanceMlfb, "ScalanceXC332"))
    {
      // Substring match: any Id that contains "MediaModulesSfp" is dropped, not only an Id equal
      // to it.
      return catalogList.Where((CatalogItem x) => !x.Id.Contains(mediaModulesSharedNamePart));
    }

    return catalogList;
  }
}
