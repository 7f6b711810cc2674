/*
 * Keeps only the catalog items the validator finds compatible with the articles selected in
 * non-empty slots, and always drops the item whose Id is "SIPLUS".
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation;
using Cyravex.Talnedor.Product.Sidoor.Core.Models;
using Slot = Cyravex.Talnedor.Product.Sidoor.Core.Models.Slot;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Catalog
{
  internal class CatalogFilter
  {
    private readonly ISidoorValidator _validator;

    public CatalogFilter(ISidoorValidator validator)
    {
      this._validator = validator;
    }

    public IEnumerable<ICatalogItem> FilterCatalog(IEnumerable<Slot> slots, IEnumerable<ICatalogItem> catalogItems)
    {
      // This is a lazy query: the slots are read again for each catalog item when the result is
      // enumerated, not when FilterCatalog is called.
      var pluggedArticleMlfbs = GetPluggedArticleMlfbs(slots);
      return catalogItems.Where(ci => _validator.IsCompatible(ci.Mlfb, pluggedArticleMlfbs) && ci.Id != "SIPLUS");
    }

    private static IEnumerable<string> GetPluggedArticleMlfbs(IEnumerable<Slot> slots)
    {
      return slots.Where(slot => !slot.IsEmpty()).Select(m => m.SelectedArticle.Mlfb);
    }
  }
}
