/*
 * Hides the whole catalog when the device's first unplugged rack has one article number, and
 * returns the list unchanged otherwise. The check uses a literal that holds the same value as the
 * ScalanceXc432 constant.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal sealed class CatalogFilterScalanceXc400 : CatalogFilterScalanceBase
{
  private const string ScalanceXc432 = "6GK5432-0GR00-2AC2";

  public override IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
  {
    // Null when the device has no unplugged rack; the list is then left unchanged.
    Rack xc400Super = device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault();
    // The null-conditional makes a missing rack compare as null, so it never matches.
    if (xc400Super?.Mlfb == "6GK5432-0GR00-2AC2")
    {
      return Array.Empty<CatalogItem>();
    }

    return catalogList;
  }
}
