/*
 * Builds the Mdc article tree for the root item and splices in leaves for the SimaticIoModule
 * entries taken from the flattened "IoLink" catalog. These are placed just before the top-level
 * accessories leaf, or at the end if there is no such leaf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Reporting;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.MedapsArticleListProviders;

internal class Et200AlMedapsArticleListProvider : MdcMedapsArticleListProvider
{
    private const string AccessoryLeafId = "Accessories_Folder";
    private const string SimaticIoModule = "SIMATICIOModule";
    private const string IndustrialControl = "Industrielle Schalttechnik";

    public Et200AlMedapsArticleListProvider(IProductService productService, ITextProvider<string> textProvider, IUrlService urlService, IAppSettings appSettings) : base(productService, textProvider, urlService, appSettings)
    {
    }

    public override IEnumerable<ArticleCatalogLeaf> ProduceArticleList(ICatalogItem catalogItem)
    {
        try
        {
            var mdcModuleLeafs = base.ProduceArticleList(catalogItem).ToList();
            // The default empty device type means these leaves get compare links only when their
            // source is Family.
            var simaticIoModuleLeafs = CreateLeavesBy(SimaticIoModules());

            return MergeIoLeafsIntoMdcLeafs(mdcModuleLeafs, simaticIoModuleLeafs);
        }
        catch (ArgumentNullException)
        {
            // The null-conditional keeps the message building from throwing when the root item
            // itself is null.
            throw new Exception("Article Catalog could not be created. (Root-Item: '" + catalogItem?.Id + "')");
        }
    }
    
    private IEnumerable<ICatalogItem> SimaticIoModules()
    {
        // Finds the IndustrialControl entry among the flat catalog root's children and returns its
        // children whose id equals SimaticIoModule. If any step finds nothing, the result is an
        // empty sequence.
        var flatIoLinkCatalog = ArticleCatalogGenerator.GetFlatCatalog(ProductService.GetCatalog("IoLink").Root, ProductService, 2);
        return flatIoLinkCatalog.GetChildren(null, null, null, flatIoLinkCatalog.Root).FirstOrDefault(f => f.Id == IndustrialControl)
                                ?.GetChildren()
                                .Where(ioA => ioA.Id == SimaticIoModule)
                               ?? [];
    }

    private static IEnumerable<ArticleCatalogLeaf> MergeIoLeafsIntoMdcLeafs(List<ArticleCatalogLeaf> mdcModuleLeafs, IEnumerable<ArticleCatalogLeaf> simaticIoModuleLeafs)
    {
        // Only top-level leaves are searched. For example, [A, Accessories_Folder, C] plus [X]
        // becomes [A, X, Accessories_Folder, C], and [A, C] plus [X] becomes [A, C, X]. The list
        // passed in is modified in place and returned.
        var index = mdcModuleLeafs.FindIndex(leaf => leaf.Id == AccessoryLeafId);
        if (index != -1)
        {
            mdcModuleLeafs.InsertRange(index, simaticIoModuleLeafs);
        }
        else
        {
            mdcModuleLeafs.AddRange(simaticIoModuleLeafs);
        }

        return mdcModuleLeafs;
    }
}
