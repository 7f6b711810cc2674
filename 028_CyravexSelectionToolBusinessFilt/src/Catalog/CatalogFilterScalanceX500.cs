/*
 * Narrows the catalog list shown for a switch by running a fixed chain of filters in
 * GetFilterCatalogItems, each step taking the previous step's result. The chain starts with the
 * base class filter and ends with the shared SFP and TAP104 helpers. Each step asks the product
 * service whether the switch, or a catalog item, belongs to an article group or carries a
 * property, and removes items by Id, by article number or by group. Most steps return deferred
 * LINQ queries. The SFP-plus step builds a List, and it removes an item by position, so the order
 * of the earlier steps decides which item it drops.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterScalanceX500 : CatalogFilterScalanceBase
{
  /// <summary>
  /// Folder Ids that GetCatalogItemsWithoutMediaModules removes; they are matched exactly against
  /// CatalogItem.Id.
  /// </summary>
  private readonly string[] _mediaModulesFolders = new string[3] { "MediaModulesElectric", "MediaModulesOptical", "MediaModulesSlot" };

  private const string Accessories = "Accessories_Folder";

  private static IEnumerable<CatalogItem> FilterByKeyPlug(IProductService productService, IEnumerable<CatalogItem> catalogItems, string switchMlfb)
  {
    // The null check on the switch number comes first, so a null number skips the group lookup and
    // keeps every item.
    if (switchMlfb != null && productService.IsMemberOfArticleGroup(switchMlfb, "Layer3Integrated"))
    {
      return catalogItems.Where(delegate(CatalogItem item)
      {
        string mlfb2 = item.Mlfb;
        // Keeps an item whose Mlfb is null or differs; only an exact match with this article
        // number is dropped.
        return (mlfb2 == null || mlfb2 != "6GK5905-0PA00") ? true : false;
      });
    }

    return catalogItems;
  }

  private static IEnumerable<CatalogItem> FilterByPowerSupply(IProductService productService, IEnumerable<CatalogItem> catalogItems, string switchMlfb)
  {
    // A switch without DC 24 V removes this one article; a switch with DC 24 V keeps the list as
    // it is.
    if (!SwitchHelper.HasVoltageDc24Volt(productService, switchMlfb))
    {
      return catalogItems.Where(delegate(CatalogItem item)
      {
        string mlfb2 = item.Mlfb;
        return (mlfb2 == null || mlfb2 != "6GK5598-1AA00-3AA0") ? true : false;
      });
    }

    return catalogItems;
  }

  private static IEnumerable<CatalogItem> GetCatalogItemsNetworkCables(string switchMlfb, IEnumerable<CatalogItem> filteredCatalogItems, IProductService productService)
  {
    // The two group checks are independent: an XR524 switch that is not in
    // ScalanceWithNetworkCable loses both its SFP_plus_Cable items and its Cable items.
    if (productService.IsMemberOfArticleGroup(switchMlfb, "Scalance_XR524"))
    {
      filteredCatalogItems = filteredCatalogItems.Where((CatalogItem p) => !productService.IsMemberOfArticleGroup(p.Mlfb, "SFP_plus_Cable"));
    }

    if (productService.IsMemberOfArticleGroup(switchMlfb, "ScalanceWithNetworkCable"))
    {
      return filteredCatalogItems;
    }

    return filteredCatalogItems.Where((CatalogItem item) => !productService.IsMemberOfArticleGroup(item.Mlfb, "Cable"));
  }

  private static IEnumerable<CatalogItem> GetCatalogItemsWithoutAccessoryFolder(string switchMlfb, CatalogItem parentCatalogItem, IProductService productService, IEnumerable<CatalogItem> catalogFilteredNetworkCables)
  {
    // Applies only under the ScalanceX500 parent folder; other parents keep the accessories
    // folder.
    if (parentCatalogItem.Id != "ScalanceX500")
    {
      return catalogFilteredNetworkCables;
    }

    bool isL3CapableDevice = productService.IsMemberOfArticleGroup(switchMlfb, "L3");
    // True only when the "IsModular" property prints as "True".
    bool isModular = productService.GetArticlePropertyValue(switchMlfb, "IsModular").ToString() == bool.TrueString;
    bool isUnmanaged = !productService.IsMemberOfArticleGroup(switchMlfb, "ScalanceWithNetworkCable");
    bool hasVoltageDc24Volt = SwitchHelper.HasVoltageDc24Volt(productService, switchMlfb);
    // The accessories folder is hidden only when all four conditions hold, for example an L3,
    // modular switch outside ScalanceWithNetworkCable and without DC 24 V.
    if (isL3CapableDevice && isModular && isUnmanaged && !hasVoltageDc24Volt)
    {
      return catalogFilteredNetworkCables.Where((CatalogItem catalogItem) => catalogItem.Id != "Accessories_Folder");
    }

    return catalogFilteredNetworkCables;
  }

  private static IEnumerable<CatalogItem> GetCatalogItemsWithoutKPlug(string switchMlfb, IEnumerable<CatalogItem> filteredCatalogItems, IProductService productService)
  {
    if (productService.IsMemberOfArticleGroup(switchMlfb, "L3"))
    {
      return filteredCatalogItems.Where(delegate(CatalogItem item)
      {
        string mlfb = item.Mlfb;
        return (mlfb == null || mlfb != "6GK5905-0PA00") ? true : false;
      });
    }

    return filteredCatalogItems;
  }

  private IEnumerable<CatalogItem> GetCatalogItemsWithoutMediaModules(string switchMlfb, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
  {
    // Continues only when the IsModular value prints exactly as "False"; "True" or any other text
    // leaves the list unchanged.
    if (productService.GetArticlePropertyValue(switchMlfb, "IsModular").ToString() != bool.FalseString)
    {
      return catalogList;
    }

    if (parentCatalogItem.Id == "ScalanceX500")
    {
      return catalogList.Where((CatalogItem ci) => !_mediaModulesFolders.Contains(ci.Id));
    }

    return catalogList;
  }

  private static IEnumerable<CatalogItem> GetCatalogItemsWithoutSfcPlusModules(string switchMlfb, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> filteredCatalogItems, IProductService productService)
  {
    if (productService.IsMemberOfArticleGroup(switchMlfb, "XR524"))
    {
      return filteredCatalogItems;
    }

    // The index counts positions in the sequence as it stands after the earlier steps, so [A, B,
    // C] becomes [A, C]; ToList then stores the result.
    if (parentCatalogItem.Id == "ScalanceX500")
    {
      return filteredCatalogItems.Where((CatalogItem catalogItem, int counter) => counter != 1).ToList();
    }

    return filteredCatalogItems;
  }

  protected override IEnumerable<CatalogItem> GetFilterCatalogItems(IEnumerable<CatalogItem> catalogList, string switchMlfb, CatalogItem parentCatalogItem, IProductService productService)
  {
    // The order matters: the media-module step runs before the positional SFP-plus step and
    // changes which item sits at index 1.
    IEnumerable<CatalogItem> filteredCatalogItems = base.GetFilterCatalogItems(catalogList, switchMlfb, parentCatalogItem, productService);
    IEnumerable<CatalogItem> catalogItemsWithoutMediaModules = GetCatalogItemsWithoutMediaModules(switchMlfb, parentCatalogItem, filteredCatalogItems, productService);
    IEnumerable<CatalogItem> catalogItemWithoutSfcPlus = GetCatalogItemsWithoutSfcPlusModules(switchMlfb, parentCatalogItem, catalogItemsWithoutMediaModules, productService);
    IEnumerable<CatalogItem> catalogItemsWithoutKPlug = GetCatalogItemsWithoutKPlug(switchMlfb, catalogItemWithoutSfcPlus, productService);
    IEnumerable<CatalogItem> catalogFilteredNetworkCables = GetCatalogItemsNetworkCables(switchMlfb, catalogItemsWithoutKPlug, productService);
    IEnumerable<CatalogItem> catalogFilteredWithoutAccessories = GetCatalogItemsWithoutAccessoryFolder(switchMlfb, parentCatalogItem, productService, catalogFilteredNetworkCables);
    IEnumerable<CatalogItem> catalogItemsWithKeyPlug = FilterByKeyPlug(productService, catalogFilteredWithoutAccessories, switchMlfb);
    IEnumerable<CatalogItem> catalogItemsWithPowerSupply = FilterByPowerSupply(productService, catalogItemsWithKeyPlug, switchMlfb);
    // Group members of ScalanceWithoutAcCable lose every item in the Cable article group here,
    // even if GetCatalogItemsNetworkCables kept them.
    IEnumerable<CatalogItem> catalogFilteredByAcCable = FilterBy230VCable(productService, catalogItemsWithPowerSupply, switchMlfb);
    IEnumerable<CatalogItem> catalogItemsWithoutExcludedSfps = FilterHelperSfp.FilterExcludedSfp(switchMlfb, catalogFilteredByAcCable, productService);
    return FilterHelperScalanceTap104.FilterExcludedScalanceTap104(switchMlfb, catalogItemsWithoutExcludedSfps, productService);
  }

  private IEnumerable<CatalogItem> FilterBy230VCable(IProductService productService, IEnumerable<CatalogItem> catalogItems, string switchMlfb)
  {
    if (!productService.IsMemberOfArticleGroup(switchMlfb, "ScalanceWithoutAcCable"))
    {
      return catalogItems;
    }

    return catalogItems.Where((CatalogItem item) => !productService.IsMemberOfArticleGroup(item.Mlfb, "Cable"));
  }
}
