/*
 * Splits the power supply catalog by rack position. The slot at position 0 offers only the
 * main-modules folder, and every other slot offers every folder except that one. Articles are
 * never filtered, and a null slot returns the input list unchanged.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterSitopPsu8600 : ICatalogFilter
{
  private const string SitopPsu8600MainModules = "SitopPSU8600MainModules";

  public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
    CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
  {
    if (slot == null)
    {
      return catalogList;
    }

    bool atLeftRackSlot = slot.SlotPositionInRack == 0;
    var filteredCatalog = new List<CatalogItem>();
    foreach (var catalogItem in catalogList)
    {
      if (!catalogItem.IsArticle)
      {
        bool isMainModulesItem = catalogItem.Id == SitopPsu8600MainModules;
        // Example: at position 0 a folder with any other id is skipped; at position 2 the
        // SitopPSU8600MainModules folder is skipped.
        if ((atLeftRackSlot && !isMainModulesItem) || (!atLeftRackSlot && isMainModulesItem))
        {
          continue;
        }
      }

      filteredCatalog.Add(catalogItem);
    }

    return filteredCatalog;
  }
}
