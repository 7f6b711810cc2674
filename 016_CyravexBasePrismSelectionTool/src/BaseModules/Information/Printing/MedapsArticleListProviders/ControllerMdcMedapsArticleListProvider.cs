/*
 * Extends the Mdc provider's list for controllers. After the base tree is built, the top-level
 * leaf with id EngineeringSoftwareAndSoftwareOptions loses its compare link and its children. It
 * then gets a single placeholder child whose text is a localized message followed by an HTML link
 * into the cloud tool for the root item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.MedapsArticleListProviders;

public class ControllerMdcMedapsArticleListProvider : MdcMedapsArticleListProvider
{
    private const string ArticleCatalog = "ArticleCatalog";
    private const string EngineeringSoftwareAndSoftwareOptions = "EngineeringSoftwareAndSoftwareOptions";
    /// <summary>
    /// Resolves to "ArticleCatalog.EngineeringSoftwareAndSoftwareOptions" and serves both as the
    /// placeholder's id and as its text key.
    /// </summary>
    private const string CatalogId = ArticleCatalog + "." + EngineeringSoftwareAndSoftwareOptions;
    private const string Start = "?start=";
    private const string ProgramModule = "programModule=";
    private const string EngineeringSoftwareConnections = "EngineeringSoftwareConnections";

    /// <summary>
    /// Kept here because the base class's copies are private.
    /// </summary>
    private readonly ITextProvider<string> _textProvider;
    private readonly IUrlService _urlService;

    public ControllerMdcMedapsArticleListProvider(IProductService productService,
                                                  ITextProvider<string> textProvider,
                                                  IUrlService urlService,
                                                  IAppSettings appSettings) :
        base(productService, textProvider, urlService, appSettings)
    {
        _textProvider = textProvider;
        _urlService = urlService;
    }

    public override IEnumerable<ArticleCatalogLeaf> ProduceArticleList(ICatalogItem catalogItem)
    {
        try
        {
            var list = base.ProduceArticleList(catalogItem).ToList();
            // Only top-level leaves are searched; if none matches, the list is returned exactly as
            // built.
            var leave = list.FirstOrDefault(l => l.Id == EngineeringSoftwareAndSoftwareOptions);
            if (leave == null)
            {
                return list;
            }
            
            leave.TechnicalCompareHyperLink = null;
            leave.TechnicalCompareText = null;
            // Clearing drops the base-built subtree so the placeholder becomes the only child.
            leave.Children.Clear();
            leave.HideSubHeader = true;
            // The placeholder gets an empty Children list, so it has a non-null Children like the
            // built leaves.
            leave.Children.Add(new ArticleCatalogLeaf
            {
                Id = CatalogId,
                TextContent = $"{_textProvider.GetText(CatalogId)}\n\n{BuildHtmlLink(catalogItem.Id)}",
                Children = new List<ArticleCatalogLeaf>(),
                IsPlaceholder = true
            });

            return list;
        }
        catch (ArgumentNullException)
        {
            // Rewrapped so callers see a general Exception naming the root item.
            throw new Exception("Article Catalog could not be created. (Root-Item: '" + catalogItem.Id + "')");
        }
    }

    /// <summary>
    /// Receives the root catalog item's id, not a device type; target _blank opens the link in a
    /// new browsing context.
    /// </summary>
    private string BuildHtmlLink(string deviceType)
    {
        return $"<a href='{BuildInfoHyperlink(deviceType)}' target='_blank'>Link</a>";
    }

    private string BuildInfoHyperlink(string deviceType)
    {
        // For example, id "X" gives "{cloud
        // url}/?start=X&programModule=EngineeringSoftwareConnections".
        return $@"{_urlService.GetTstCloudUrl()}/{Start}{deviceType}&{ProgramModule}{EngineeringSoftwareConnections}";
    }
}
