/*
 * Builds variant leaves from a catalog item's Family catalog. When all direct children are
 * folders, they are used directly; otherwise the Family catalog of each child is used instead.
 * Each variant folder becomes a parent leaf whose children are the leaves of that folder's own
 * Family catalog. Folders with the same text are merged into one leaf. The method is not an
 * iterator, so a missing top-level catalog throws at the call itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.MedapsArticleListProviders
{
    public class VariantsMedapsArticleListProvider : BaseMedapsArticleListProvider
    {
        public VariantsMedapsArticleListProvider(IProductService productService, ITextProvider<string> textProvider, IUrlService urlService, IAppSettings appSettings) : base(productService, textProvider, urlService, appSettings)
        {
        }

        public override IEnumerable<ArticleCatalogLeaf> ProduceArticleList(ICatalogItem catalogItem)
        {
            var childFoldersOfVariantsFolder = ProductService.GetCatalog("Family", catalogItem.Item)?.ToList();

            if (childFoldersOfVariantsFolder == null)
            {
                throw new System.Exception($"Article Catalog could not be created. (Root-Item: '{catalogItem.Id}')");
            }

            var leaves = new List<ArticleCatalogLeaf>();

            // An empty child list passes this check, because All is true for no items, and it
            // produces no leaves.
            if (IsVariantsFolders(childFoldersOfVariantsFolder))
            {
                CreateVariantCatalogItems(childFoldersOfVariantsFolder, leaves);
            }
            else
            {
                foreach (var variantFolder in childFoldersOfVariantsFolder)
                {
                    // When the list is mixed, children that are articles also go through this
                    // lookup.
                    var grandChildCatalog = ProductService.GetCatalog("Family", variantFolder.Item)?.ToList();
                    // A child without a catalog gives null here and is skipped.
                    if (grandChildCatalog == null)
                    {
                        continue;
                    }

                    CreateVariantCatalogItems(grandChildCatalog, leaves);
                }
            }

            return leaves;
        }

        private static bool IsVariantsFolders(List<CatalogItem> variantsFolders)
        {
            return variantsFolders != null && variantsFolders.All(item => item.IsFolder);
        }

        private void CreateVariantCatalogItems(IEnumerable<ICatalogItem> folderCatalogItems, IList<ArticleCatalogLeaf> existingFolderLeaves)
        {
            foreach (var folderCatalogItem in folderCatalogItems)
            {
                var newLeafParent = CreateLeavesBy(folderCatalogItem.Yield(), string.Empty).Single();
                // The null-forgiving operator means the folder's Family catalog is not checked for
                // null here.
                var newLeavesChildren = CreateLeavesBy(ProductService.GetCatalog("Family", folderCatalogItem.Item)!, string.Empty).ToList();

                // Leaves are only added when no leaf with the same TextContent exists, so the list
                // holds at most one leaf per text and SingleOrDefault never finds two. Example:
                // two variant groups that each hold a folder "M" give a single "M" leaf with the
                // children of both.
                var alreadyPresentLeaf = existingFolderLeaves.SingleOrDefault(item => item.TextContent.Equals(newLeafParent.TextContent));

                if (alreadyPresentLeaf != null)
                {
                    alreadyPresentLeaf.Children.AddRange(newLeavesChildren);
                }
                else
                {
                    newLeafParent.Children.AddRange(newLeavesChildren);
                    existingFolderLeaves.Add(newLeafParent);
                }
            }
        }
    }
}
