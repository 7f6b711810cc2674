/*
 * Applies environment rules to catalog entries. When the device uses the SIPLUS catalog, only
 * SIPLUS articles and folders containing them are kept. Other checked articles whose temperature
 * range does not cover the device's are disabled but stay in the list. InitializeFor must run
 * first, since both ApplySiplusFilter overloads read the device settings it caches; the device
 * passed to them is used only for the disabling text and the folder catalog lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

public class SiplusCatalogFilter
{
  /// <summary>
  /// Set by InitializeFor; before that the flags are false, the limits null and the position empty.
  /// </summary>
  private bool _isSiplusActive;
  private bool _isSiplusExtremeRailActive;
  private int? _deviceTemperatureMin;
  private int? _deviceTemperatureMax;
  private string _installationPosition = string.Empty;

  private const string SiplusEnvironment = "CatalogDisabled.SiplusEnvironment";
  private const string TemperatureEnvironment = "CatalogDisabled.TemperatureEnvironment";

  /// <summary>
  /// ToList forces evaluation now, so items are disabled as a side effect of this call rather than
  /// of a later enumeration.
  /// </summary>
  public List<CatalogItem> ApplySiplusFilter(Device device,
    IEnumerable<CatalogItem> catalogItems,
    IProductService productService)
  {
    return catalogItems
      .Where(catalogItem => CheckForSiplusRequirements(device, catalogItem, productService))
      .ToList();
  }

  public bool ApplySiplusFilter(Device device,
    CatalogItem catalogItem,
    IProductService productService)
  {
    return CheckForSiplusRequirements(device, catalogItem, productService);
  }

  public void InitializeFor(Device device)
  {
    _isSiplusActive = device.GetKeyValueAsBool("SiplusCatalog");
    // Only a value equal to "Yes" turns on the extreme-rail rule.
    _isSiplusExtremeRailActive = device.GetProperty("SiplusExtremeRail") is not null &&
                                 device.GetProperty("SiplusExtremeRail")!.Equals("Yes");
    _deviceTemperatureMin = device.GetKeyValueAsInt("TemperatureMin");
    _deviceTemperatureMax = device.GetKeyValueAsInt("TemperatureMax");

    _installationPosition = device.GetProperty("InstallationPosition")?.ToString() ?? string.Empty;
  }

  private bool CheckForSiplusRequirements(Device device, CatalogItem catalogItem, IProductService productService)
  {
    // Commands, accessory articles, pseudo articles and intelligent link modules are kept
    // unchanged, before any temperature check.
    if (catalogItem.IsCommand)
    {
      return true;
    }

    if (IsAccessory(catalogItem))
    {
      return true;
    }

    if (IsPseudoArticle(catalogItem, productService))
    {
      return true;
    }

    if (IsIntelligentLinkModule(catalogItem, productService))
    {
      return true;
    }

    var isFolder = catalogItem.IsFolder;

    GetRelevantSiplusProperties(catalogItem,
      _installationPosition,
      productService,
      out var itemTemperatureMin,
      out var itemTemperatureMax,
      out var supportsExtremeRail);

    // Without SIPLUS nothing is excluded: folders, device types and rack articles pass untouched,
    // and other items are disabled only when out of range.
    if (!_isSiplusActive)
    {
      if (isFolder || catalogItem.IsDeviceType)
      {
        return true;
      }

      if (catalogItem.IsArticle && productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Rack"))
      {
        return true;
      }

      // The lifted comparisons are false when either side is null, so a missing device or article
      // limit disables the item. Example: a device range of -25 to 60 against an article range of
      // -40 to 70 passes; against -40 to 55 it fails because 60 > 55.
      if (_deviceTemperatureMin >= itemTemperatureMin && _deviceTemperatureMax <= itemTemperatureMax)
      {
        return true;
      }

      Disable(catalogItem, device);
      return true;
    }

    // With SIPLUS active, a folder is shown only if some article below it, at any depth, is a
    // SIPLUS article.
    if (isFolder)
    {
      return ContainsSiplusItems(device, catalogItem, productService);
    }

    if (!IsSiplusArticle(catalogItem, productService))
    {
      return false;
    }

    // Without extreme rail a SIPLUS article needs only the temperature fit. With it, the article
    // must also support extreme rail, otherwise it falls through to be disabled.
    if (!_isSiplusExtremeRailActive)
    {
      if (_deviceTemperatureMin >= itemTemperatureMin && _deviceTemperatureMax <= itemTemperatureMax)
      {
        return true;
      }

      Disable(catalogItem, device);
      return true;
    }

    if (supportsExtremeRail)
    {
      if (_deviceTemperatureMin >= itemTemperatureMin && _deviceTemperatureMax <= itemTemperatureMax)
      {
        return true;
      }
    }

    Disable(catalogItem, device);
    return true;
  }

  private static bool IsIntelligentLinkModule(CatalogItem catalogItem, IProductService productService)
    => productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "IntelligentLinkModule");

  /// <summary>
  /// Depth-first walk through the device type's catalog that returns at the first SIPLUS article it
  /// finds; commands are ignored.
  /// </summary>
  private bool ContainsSiplusItems(Device device, CatalogItem catalogItem, IProductService productService)
  {
    var catalogItems = productService.GetCatalog(device.DeviceTypeId, catalogItem);
    foreach (var item in catalogItems)
    {
      if (item.IsCommand)
      {
        continue;
      }

      if (item.IsArticle && IsSiplusArticle(item, productService))
      {
        return true;
      }

      if (item.IsFolder && ContainsSiplusItems(device, item, productService))
      {
        return true;
      }
    }

    return false;
  }

  private void Disable(CatalogItem catalogItem, Device inDevice)
  {
    catalogItem.IsEnabled = false;
    catalogItem.IsEnabledTextIds = [CatalogItemIsEnabledTextId(inDevice)];
  }

  private string CatalogItemIsEnabledTextId(Device device)
  {
    // Chooses by whether the device has a "SiplusCatalog" property at all, regardless of its
    // value.
    return device.GetProperty("SiplusCatalog") is null ? TemperatureEnvironment : SiplusEnvironment;
  }

  private void GetRelevantSiplusProperties(
    CatalogItem catalogItem,
    string installationPosition,
    IProductService productService,
    out int? itemTemperatureMin,
    out int? itemTemperatureMax,
    out bool supportsExtremeRail)
  {
    // Non-articles get no limits and no extreme-rail support, so any temperature comparison for
    // them fails.
    if (!catalogItem.IsArticle)
    {
      itemTemperatureMin = null;
      itemTemperatureMax = null;
      supportsExtremeRail = false;
      return;
    }

    supportsExtremeRail = productService.GetArticlePropertyValue(catalogItem.Mlfb, "SiplusExtremeRail").AsBool();

    // An empty position is treated as horizontal; any other string reads the vertical limits. The
    // comparison is case-sensitive.
    if (installationPosition.Equals("horizontal") || installationPosition.Equals(string.Empty))
    {
      itemTemperatureMin = productService.GetArticlePropertyValue(catalogItem.Mlfb, "TemperatureMinHorizontalInstallation")
        .AsInt();
      itemTemperatureMax = productService.GetArticlePropertyValue(catalogItem.Mlfb, "TemperatureMaxHorizontalInstallation")
        .AsInt();
      return;
    }

    itemTemperatureMin = productService.GetArticlePropertyValue(catalogItem.Mlfb, "TemperatureMinVerticalInstallation")
      .AsInt();
    itemTemperatureMax = productService.GetArticlePropertyValue(catalogItem.Mlfb, "TemperatureMaxVerticalInstallation")
      .AsInt();
  }

  private static bool IsAccessory(CatalogItem catalogItem)
  {
    // A null ArticleType means the item is not an accessory, and non-articles never count even
    // when typed "Accessory".
    if (catalogItem.ArticleType == null)
    {
      return false;
    }

    return catalogItem.IsArticle && catalogItem.ArticleType.Equals("Accessory");
  }

  private static bool IsPseudoArticle(CatalogItem catalogItem, IProductService productService)
    => catalogItem.IsArticle && productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "PseudoArticle");

  private bool IsSiplusArticle(CatalogItem catalogItem, IProductService productService)
    => productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Siplus");
}
