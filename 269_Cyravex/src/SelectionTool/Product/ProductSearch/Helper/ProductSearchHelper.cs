/*
 * Creates devices in the current project from product search results and opens the support search
 * page for an article number or free search text. InternalCreateDevice decides whether the chosen
 * article goes along with the new device and runs the create command through
 * CreateDeviceCommandHelper. When a device is created, it records one or two statistics events;
 * UsesWithRackDeviceFactory is one of the checks that decide whether the article is passed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.ProductSearch.ValueObjects;

namespace Cyravex.SelectionTool.Product.ProductSearch.Helper
{
  class ProductSearchHelper
  {
    #region Functions

    /// <summary>
    /// Precondition: productSearchCore must be non-null, because it is dereferenced before any
    /// check. A null deviceType or a core without a current project ends the call without creating
    /// anything.
    /// </summary>
    public static void InternalCreateDevice(DeviceType deviceType, string articleMlfb, ProductSearchCore productSearchCore)
    {

      if(deviceType == null || productSearchCore.CurrentProject == null)
      {
        return;
      }

      IProductService productService = productSearchCore.ProductService;

      // some deviceTypes are only displayed if a concrete device is present, we for example cant offer
      // the creation of a 3VA MCCB CB, if the 3VA device type id is not present, we could either bring up
      // a selection page or just create the first 3VA device type found. The latter has been selected
      string createDevicesArticleMlfb = productSearchCore.MlfbSearchService.DeviceNeedsArticleForCreation(deviceType) ||
                                        productSearchCore.ProductService.IsConfigurableIpcDeviceType(deviceType.Name) ||
                                        deviceType.Id == "CableAndPlug" ||
                                        productService.IsMemberOfDeviceType(articleMlfb, "MoldedCaseCircuitBreakers3Va") ||
                                        UsesWithRackDeviceFactory(deviceType)
                                          ? articleMlfb
                                          : null;

      // createDevicesArticleMlfb is articleMlfb only when one of the listed cases matches and null
      // otherwise, so a device type outside all of them is created without the searched article.
      Device createdDevice = CreateDeviceCommandHelper.ExecuteCreateDeviceCommand(productSearchCore.ProductService, productSearchCore.CurrentProject, deviceType.Name, createDevicesArticleMlfb);
      if(null == createdDevice)
      {
        return;
      }

      // The create event is recorded for every created device, whether or not an article was
      // passed.
      var statisticsParameters = new Dictionary<string, string>
      {
        { nameof(createdDevice.DeviceTypeId), createdDevice.DeviceTypeId },
        { "Source", "Search" }
      };

      productSearchCore.StatisticsService.RecordAsync(StatisticsEventIds.CreateDeviceCommand, statisticsParameters);

      // A null or empty article, including an empty articleMlfb in a matching case, skips the
      // second event. CreateMlfbFromAdvancedSearch therefore counts only creations that carried an
      // article.
      if(string.IsNullOrEmpty(createDevicesArticleMlfb))
      {
        return;
      }

      statisticsParameters = new Dictionary<string, string>
      {
        { "Mlfb", createDevicesArticleMlfb },
        { nameof(createdDevice.DeviceTypeId), createdDevice.DeviceTypeId },
        { "Source", "Search" }
      };

      productSearchCore.StatisticsService.RecordAsync(StatisticsEventIds.CreateMlfbFromAdvancedSearch, statisticsParameters);
    }

    /// <summary>
    /// True when the type name is in the WithRack factory set or among the Scalance names of
    /// industrial communication; either match makes InternalCreateDevice pass the article.
    /// </summary>
    static bool UsesWithRackDeviceFactory(DeviceType deviceType)
    {
      if(DeviceProperties.DeviceFactoryTypes.WithRack.Contains(deviceType.Name))
      {
        return true;
      }

      if(DeviceTypes.IndustrialCommunication.GetAllScalance().Contains(deviceType.Name))
      {
        return true;
      }

      return false;
    }

    public static void OnOpenSearchResultInIndustryMallExecute(string mlfb, ProductSearchCore productSearchCore)
    {
      productSearchCore.CommercialService.OpenSupportSearchUrl(mlfb, productSearchCore.LocaleAppComponent.CurrentCulture);
    }

    /// <summary>
    /// searchText must be non-null. Surrounding whitespace is trimmed before sending, unlike the
    /// mlfb in the method above.
    /// </summary>
    public static void OnOpenSupportUrlForSearchTextExecute(string searchText, ILocaleAppComponent localeAppComponent, ICommercialService commercialService)
    {
      commercialService.OpenSupportSearchUrl(searchText.Trim(), localeAppComponent.CurrentCulture);
    }

    #endregion
  }
}
