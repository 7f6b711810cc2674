/*
 * Builds the URL strings used in printed product information: links to a single node, and
 * technical-comparison links for a device family or a device type. Every link starts from the root
 * URL returned by the URL service, with a trailing slash added when it is missing. A comparison
 * link is built in a fixed order: the base URL, an optional tracking query,
 * "TechnicalComparison&", the family or type parameter, one "&folders=" entry per ancestor folder
 * (outermost first), and finally "&language=" with the current two-letter language code. When a
 * link does not apply, an empty string is returned instead.
 */
using System.Linq;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Web;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;

public class HyperlinkBuilder
{
    private const string AdobeAnalyticsTrackingParameter = "sitc=wwdii10155";
    private readonly IUrlService _urlService;
    private readonly IProductService _productService;
    private readonly ITextProvider<string> _textProvider;
    private readonly IAppSettings _appSettings;

    public HyperlinkBuilder(IUrlService urlService, IProductService productService, ITextProvider<string> textProvider, IAppSettings appSettings)
    {
        _urlService = urlService;
        _productService = productService;
        _textProvider = textProvider;
        _appSettings = appSettings;
    }

    /// <summary>
    /// The slash makes sure that an appended "?node=..." or "?..." query follows a path ending in
    /// "/", so "root/app" becomes "root/app/?node=N".
    /// </summary>
    private string BuildBaseUrlForApiCalls()
    {
        var baseUrl = _urlService.GetRootUrlPathWithTstSuffix();
        if (!baseUrl.EndsWith('/'))
        {
            baseUrl += '/';
        }
        return baseUrl;
    }

    private string BaseTechnicalComparisonLink()
    {
        return "TechnicalComparison&";
    }

    /// <summary>
    /// A null or empty node gives an empty string. Nodes in the "ForeignProduct" article group
    /// return their stored "ForeignProductUrl" property instead of a link to this application.
    /// </summary>
    public string BuildNodeHyperlink(string node)
    {
        if (string.IsNullOrEmpty(node))
        {
            return string.Empty;
        }

        if (!_productService.IsMemberOfArticleGroup(node, "ForeignProduct"))
        {
            return BuildBaseUrlForApiCalls() + "?node=" + node;
        }

        var articlePropertyValue = _productService.GetArticlePropertyValue(node, "ForeignProductUrl");
        return articlePropertyValue.ToString();
    }

    /// <summary>
    /// Articles, and items whose parent is an article, get no link.
    /// </summary>
    public string BuildTechnicalCompareHyperlinkForDeviceFamily(ICatalogItem catalogItem)
    {
        if (catalogItem.IsArticle) return string.Empty;
        if (catalogItem.ParentCatalogItem != null && catalogItem.ParentCatalogItem.IsArticle) return string.Empty;

        // The family is found by walking up the tree. An empty or null result means there is
        // nothing to compare.
        var deviceFamily = GetDeviceFamily(catalogItem);
        if (string.IsNullOrEmpty(deviceFamily)) return string.Empty;
        // A grouping qualifies only if its own Id is one of the family's device type IDs.
        // Non-grouping items skip this check.
        if (!HasDeviceTypeId(catalogItem, deviceFamily) && catalogItem.IsGrouping) return string.Empty;

        var technicalComparisonLink = GenerateTechnicalCompareHyperlinkWithDeviceFamily(deviceFamily);
        // Passing true lets a DeviceType parent appear as a folder, because the query names only
        // the family and not the type.
        technicalComparisonLink = GenerateTechnicalCompareHyperlinkWithFolders(catalogItem, technicalComparisonLink, true);
        return GenerateTechnicalCompareHyperlinkWithLanguageCode(technicalComparisonLink);
    }

    private bool HasDeviceTypeId(ICatalogItem catalogItem, string deviceFamily)
    {
        return _productService.GetDeviceTypeIds(new DeviceFamily(deviceFamily), EditionsFilterMode.Use).Any(x => catalogItem.Id == x);
    }

    private string GenerateTechnicalCompareHyperlinkWithDeviceFamily(string deviceFamily)
    {
        return BaseUrlWithAdobeAnalytics() +
                BaseTechnicalComparisonLink() + 
                "deviceFamily=" + deviceFamily;
    }

    /// <summary>
    /// This returns empty for an article, or when the item's sub-catalog in the deviceType catalog
    /// contains no article. Passing false keeps DeviceType parents out of the folders, since
    /// deviceType is already in the query.
    /// </summary>
    public string BuildTechnicalCompareHyperLink(string deviceType, ICatalogItem catalogItem)
    {
        if (catalogItem.IsArticle || !HasChildrenArticles(deviceType, catalogItem)) return string.Empty;
        var technicalComparisonLink = GenerateTechnicalCompareHyperlinkWithDeviceType(deviceType);
        technicalComparisonLink = GenerateTechnicalCompareHyperlinkWithFolders(catalogItem, technicalComparisonLink, false);
        return GenerateTechnicalCompareHyperlinkWithLanguageCode(technicalComparisonLink);
    }

    private bool HasChildrenArticles(string deviceType, ICatalogItem catalogItem)
    {
        return _productService.GetCatalog(deviceType).GetSubCatalog(catalogItem.Id)
            .GetAllItems(item => item.IsArticle).Any();
    }

    private string GenerateTechnicalCompareHyperlinkWithDeviceType(string deviceType)
    {
        return BaseUrlWithAdobeAnalytics() +
                BaseTechnicalComparisonLink() + 
                "deviceType=" + deviceType;
    }

    /// <summary>
    /// Both branches end in a separator, so the following "TechnicalComparison&amp;" attaches
    /// either as "?TechnicalComparison&amp;..." or after the tracking parameter. If the privacy
    /// policy was declined, the tracking parameter is left out.
    /// </summary>
    private string BaseUrlWithAdobeAnalytics()
    {
        return !_appSettings.PrivacyPolicyDeclined 
            ? BuildBaseUrlForApiCalls() + "?" + AdobeAnalyticsTrackingParameter + "&" 
            : BuildBaseUrlForApiCalls() + "?";
    }

    private string GenerateTechnicalCompareHyperlinkWithLanguageCode(string url)
    {
        return url + "&language=" + _textProvider.CurrentCulture.TwoLetterISOLanguageName;
    }

    /// <summary>
    /// The method recurses upward while the parent is a Folder or a Grouping, or a DeviceType when
    /// the flag is set, and appends on the way back. Example: item C under Folder B under
    /// DeviceType A, where A has no parent. With true the result ends
    /// "&amp;folders=A&amp;folders=B&amp;folders=C". With false it ends
    /// "&amp;folders=B&amp;folders=C".
    /// </summary>
    private static string GenerateTechnicalCompareHyperlinkWithFolders(ICatalogItem catalogItem, string url, bool withDeviceTypeAsFolder)
    {
        if (catalogItem.ParentCatalogItem?.CatalogItemType == "Folder" ||
            catalogItem.ParentCatalogItem?.CatalogItemType == "Grouping" ||
            (catalogItem.ParentCatalogItem?.CatalogItemType == "DeviceType" && withDeviceTypeAsFolder))
        {
            url = GenerateTechnicalCompareHyperlinkWithFolders(catalogItem.ParentCatalogItem, url, withDeviceTypeAsFolder);
        }

        return url + "&folders=" + catalogItem.Id;
    }

    /// <summary>
    /// A root item asks the product service for its family, which may be null. A parent that is a
    /// device family supplies its own Id. Because the DeviceType check comes after the parent
    /// check, a device type directly under a family still finds the family, while a device type
    /// elsewhere stops the walk with an empty string.
    /// </summary>
    private string GetDeviceFamily(ICatalogItem catalogItem)
    {
        if (catalogItem.ParentCatalogItem == null)
        {
            return _productService.GetDeviceFamily(catalogItem.Id)?.Name;
        }
        if (catalogItem.ParentCatalogItem.IsDeviceFamily)
        {
            return catalogItem.ParentCatalogItem.Id;
        }
        if (catalogItem.IsDeviceType)
        {
            return string.Empty;
        }
        return GetDeviceFamily(catalogItem.ParentCatalogItem);
    }
}
