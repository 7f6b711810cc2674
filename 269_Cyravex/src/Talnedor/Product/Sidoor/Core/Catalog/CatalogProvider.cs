using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation;
using Cyravex.Talnedor.Product.Sidoor.Core.Models;
using Cyravex.Talnedor.Product.Sidoor.Data;
using CatalogConstants = Cyravex.Business.SelectionTool.Constants.CatalogConstants;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Catalog
{
  /// <summary>
  /// Provides meta and filter information for the catalog relevant to the specified slot and already selected slots. 
  /// </summary>
  internal class CatalogProvider : ICatalogProvider
  {
    private readonly IProductData _productService;
    private readonly ISidoorValidator _validator;

    /// <summary>
    /// Constructor
    /// </summary>
    public CatalogProvider(ISidoorValidator validator, IProductData productService)
    {
      _validator = validator;
      _productService = productService;
    }

    /// <summary>
    /// Generate meta/filter information about the catalog relevant to the defined slot and pluggedSlots.
    /// </summary>
    public CatalogMetaInfos CreateCatalogMetaInfos(string slotType, IEnumerable<Slot> slots, Article mainArticle, bool editAccessories = false)
    {
      // The folder name from GetCatalogFolder picks a sub-catalog of the Sidoor catalog; an
      // unknown slot type throws before the null check is reached.
      var sidoorCatalog = _productService.GetCatalog("Sidoor");
      var catalogFolder = GetCatalogFolder(slotType);
      var catalog = sidoorCatalog.GetSubCatalog(catalogFolder);
      if (catalog == null)
        return null;

      // Without a main article the catalog opens to add a component, otherwise at the current
      // article (to replace it); editAccessories overrides both with Accessories mode.
      var mode = mainArticle == null ? CatalogConstants.EditModes.Add : CatalogConstants.EditModes.CatalogItem;
      if (editAccessories)
      {
        mode = CatalogConstants.EditModes.Accessories;
      }

      var filter = new CatalogFilter(_validator);
      return new CatalogMetaInfos
      {
        NavigationBar = CatalogConstants.NavigationBars.Tabs,
        PreSelectItem = mainArticle?.Mlfb,
        Catalog = catalog,
        EditMode = mode,
        WithAccessories = true,
        BusinessFilter = (items) => filter.FilterCatalog(slots, items),
        AccessoriesGraphPathValues = mainArticle?.AccessoriesSelectionGraphPathValues
      };
    }

    private string GetCatalogFolder(string slotType)
    {
      switch (slotType)
      {
        case "Sidoor.Type.Controllers":
          return "SidoorControllers";
        case "Sidoor.Type.PowerSupplies":
          return "SidoorPowerSupplies";
        case "Sidoor.Type.Motors":
          return "SidoorMotors";
        default:
          // Only the three slot types have a catalog folder; any other value is a caller error,
          // not an empty result.
          throw new ArgumentOutOfRangeException("slotType", slotType, "Unspecified sidoor component slot (VALUE: " + slotType + ")");
      }
    }
  }
}
