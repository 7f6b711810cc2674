/*
 * Shared base for the article list providers, turning catalog items into a tree of
 * ArticleCatalogLeaf print nodes. Every level is filtered through ShouldBeIncluded, and each node
 * gets an article hyperlink and, where allowed, a technical-compare hyperlink with its localized
 * caption. Subclasses implement ProduceArticleList and call either CreateLeavesBy overload. The
 * catalog overload passes the catalog root id as the device type, which decides whether non-family
 * items get a compare link. All link building goes through one HyperlinkBuilder created in the
 * constructor from the same services.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Reporting;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.MedapsArticleListProviders;

/// <summary>
/// Marker interface that adds nothing to IMedapsArticleListProvider.
/// </summary>
public interface IBaseMedapsArticleListProvider : IMedapsArticleListProvider
{
}

public abstract class BaseMedapsArticleListProvider : IBaseMedapsArticleListProvider
{
    /// <summary>
    /// Exposed to subclasses, which query catalogs and article properties through it.
    /// </summary>
    protected IProductService ProductService { get; }

    private readonly ITextProvider<string> _textProvider;

    private const string TechnicalCompareHyperLinkTextKey = "TechnicalCompare.HyperLinkText";

    /// <summary>
    /// Device types for which non-family items receive a technical-compare link. Matching is exact
    /// and case-sensitive through List.Contains.
    /// </summary>
    private readonly IReadOnlyList<string> _allowedDeviceTypesForTechnicalComparison = new List<string>
                                                                                            {
                                                                                                "S7_1200",
                                                                                                "S7_1500",
                                                                                                "LOGO8",
                                                                                                "S7_1500_Software_Controller",
                                                                                                "S7_1500_Drive_Controller",
                                                                                                "ET200_SP",
                                                                                                "ET200_MP",
                                                                                                "ET200_AL",
                                                                                                "ET200_PRO",
                                                                                                "ET200_ECOPN",
                                                                                                "UnifiedComfortPanel",
                                                                                                "KeyPanel",
                                                                                                "ExtensionUnit",
                                                                                                "BasicPanel",
                                                                                                "ComfortPanel",
                                                                                                "ComfortPanelPro",
                                                                                                "MobilePanel",
                                                                                                "UnifiedBasicPanel"
                                                                                            };

    private readonly HyperlinkBuilder _hyperlinkBuilder;

    protected BaseMedapsArticleListProvider(IProductService productService, ITextProvider<string> textProvider, IUrlService urlService, IAppSettings appSettings)
    {
        ProductService = productService;
        _textProvider = textProvider;
        _hyperlinkBuilder = new HyperlinkBuilder(urlService, productService, textProvider, appSettings);
    }

    public abstract IEnumerable<ArticleCatalogLeaf> ProduceArticleList(ICatalogItem catalogItem);

    /// <summary>
    /// Builds leaves for the root's direct children, using the root id as the device type. A root
    /// id found in the allowed list therefore enables compare links on its non-family articles.
    /// </summary>
    protected IEnumerable<ArticleCatalogLeaf> CreateLeavesBy(ICatalog catalog)
    {
        return CreateLeavesBy(catalog.GetChildren(null, null, null, catalog.Root), catalog.Root.Id);
    }

    /// <summary>
    /// Top-level items, and every nested level through the child selector, are filtered by
    /// ShouldBeIncluded, so an excluded item is never passed to the mapper. The result is
    /// materialized with ToList. Leaves are therefore built once, inside the caller's try block,
    /// and later edits to them by subclasses persist.
    /// </summary>
    protected IEnumerable<ArticleCatalogLeaf> CreateLeavesBy(IEnumerable<ICatalogItem> catalogItems, string deviceType = "")
    {
        return catalogItems.Where(ShouldBeIncluded).MapTree((catalogItem) =>
        {
            // Computed first because the caption below is set only when a link exists; a null or
            // empty URL yields an empty caption.
            var technicalCompareUrl = GenerateTechnicalCompareHyperlink(deviceType, catalogItem);
            return new ArticleCatalogLeaf
            {
                Id = catalogItem.Id,
                ArticleNumber = catalogItem.Mlfb,
                IsArticle = catalogItem.IsArticle,
                TextContent = catalogItem.Text,
                MlfbHyperlink = _hyperlinkBuilder.BuildNodeHyperlink(catalogItem.Mlfb),
                TechnicalCompareHyperLink = technicalCompareUrl,
                TechnicalCompareText = string.IsNullOrEmpty(technicalCompareUrl) ? string.Empty : _textProvider.GetText(TechnicalCompareHyperLinkTextKey)
            };
        },
        catalogItem => catalogItem.GetChildren().Where(ShouldBeIncluded),
        (target, newChildren) => target.Children = newChildren.ToList()).ToList();
    }

    /// <summary>
    /// Family-source items always get the family compare link, whatever the device type. Other
    /// items get one only when deviceType is in the allowed list and otherwise get string.Empty.
    /// For example, deviceType "" with a non-family item returns string.Empty.
    /// </summary>
    private string GenerateTechnicalCompareHyperlink(string deviceType, ICatalogItem catalogItem)
    {
        if (catalogItem.Item.Source == "Family")
        {
            return _hyperlinkBuilder.BuildTechnicalCompareHyperlinkForDeviceFamily(catalogItem);
        }
        
        if (!_allowedDeviceTypesForTechnicalComparison.Contains(deviceType))
        {
            return string.Empty;
        }
        
        return _hyperlinkBuilder.BuildTechnicalCompareHyperLink(deviceType, catalogItem);
    }

    /// <summary>
    /// Rejects items flagged for exclusion. Otherwise it keeps items whose Mlfb is valid or
    /// null/empty, so entries without an Mlfb pass while a non-empty invalid Mlfb is dropped.
    /// </summary>
    protected virtual bool ShouldBeIncluded(ICatalogItem catalogItem)
    {
        if (IsSpecificallyExcluded(catalogItem))
        {
            return false;
        }

        var mlfb = catalogItem.Mlfb;
        return Mlfbs.IsValidMlfb(mlfb) || string.IsNullOrEmpty(mlfb);
    }

    private bool IsSpecificallyExcluded(ICatalogItem catalogItem)
    {
        var productId = catalogItem.Id;
        // Items without an id are never treated as excluded.
        if (!string.IsNullOrEmpty(productId))
        {
            // Only the first value of the DontExportInArticleCatalog property counts; a null at
            // any step of the chain counts as not excluded.
            var isExcluded = ProductService.GetArticlePropertyValues(productId, "DontExportInArticleCatalog")?.FirstOrDefault()?.AsBool();
            if (isExcluded ?? false)
            {
                return true;
            }
        }

        return false;
    }
}
