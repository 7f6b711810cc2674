/*
 * Builds an article tree for a root item by generating its catalog with ArticleCatalogGenerator
 * and turning the root's children into leaves. The root id acts as the device type for compare
 * links.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Reporting;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.MedapsArticleListProviders;

public class MdcMedapsArticleListProvider : BaseMedapsArticleListProvider
{
    public MdcMedapsArticleListProvider(IProductService productService, ITextProvider<string> textProvider, IUrlService urlService, IAppSettings appSettings) : base(productService, textProvider, urlService, appSettings)
    {
    }

    /// <summary>
    /// CreateLeavesBy materializes its result, so an ArgumentNullException from leaf building is
    /// raised inside this try and rewrapped with the root item's id.
    /// </summary>
    public override IEnumerable<ArticleCatalogLeaf> ProduceArticleList(ICatalogItem catalogItem)
    {
        try
        {
            var catalog = ArticleCatalogGenerator.GetCatalog(catalogItem, ProductService);
            return base.CreateLeavesBy(catalog);
        }
        catch (ArgumentNullException)
        {
            throw new Exception("Article Catalog could not be created. (Root-Item: '" + catalogItem?.Id + "')");
        }
    }
}
