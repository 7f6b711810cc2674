/*
 * Narrows the catalog offered for a slot of this overload relay device. Accessory entries always
 * stay. Slot "GG" admits only articles or entries under EvaluationUnit, slot "IM" only articles or
 * entries under CurrentTransformer_DALRILIN_3RB2, and every other slot keeps the whole list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterDalrilin3RB2 : ICatalogFilter
{
  private const string Accessories = "AccessoryElectricOverloadRelay";
  private const string EvaluationUnit = "EvaluationUnit";
  private const string CurrentTransformer = "CurrentTransformer_DALRILIN_3RB2";

  private const string EvaluationUnitSlotName = "GG";
  private const string CurrentTransformerSlotName = "IM";

  public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
    CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
  {
    List<CatalogItem> filteredCatalog = [];

    catalogList = catalogList.ToList();

    foreach (var catalogItem in catalogList)
    {
      // The second check catches items whose own ancestry lacks the accessory id but whose parent
      // catalog item's Item lies under it.
      if (catalogItem.ItemOrAncestorsHaveId(Accessories) ||
          CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem.ParentCatalogItem?.Item, Accessories))
      {
        filteredCatalog.Add(catalogItem);
      }
      else
      {
        switch (slot.Name)
        {
          // A guarded case that fails does not fall through to the last case, because that case
          // excludes both slot names; so a folder in slot "GG" outside EvaluationUnit is dropped.
          // A null slot name matches the last case and keeps everything.
          case EvaluationUnitSlotName when catalogItem.IsArticle || catalogItem.ItemOrAncestorsHaveId(EvaluationUnit):
          case CurrentTransformerSlotName when catalogItem.IsArticle ||
                                               catalogItem.ItemOrAncestorsHaveId(CurrentTransformer):
          case not EvaluationUnitSlotName and not CurrentTransformerSlotName:
            filteredCatalog.Add(catalogItem);
            break;
        }
      }
    }

    return filteredCatalog;
  }
}
