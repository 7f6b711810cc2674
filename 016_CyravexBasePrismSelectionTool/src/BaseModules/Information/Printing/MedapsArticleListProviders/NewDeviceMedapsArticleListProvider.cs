/*
 * Produces one printable leaf for a catalog item, holding a leaf tree built from that item's
 * Family catalog. The catalog's articles become leaves first. Each folder then follows with its
 * direct articles as children, and that folder's own subfolders are appended as further leaves on
 * the same level. Because ProduceArticleList is an iterator, the catalog lookup and its exception
 * happen only when the result is enumerated, not when the method is called.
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
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.MedapsArticleListProviders
{
    public class NewDeviceMedapsArticleListProvider : BaseMedapsArticleListProvider
    {
        public NewDeviceMedapsArticleListProvider(IProductService productService, ITextProvider<string> textProvider, IUrlService urlService, IAppSettings appSettings) : base(productService, textProvider, urlService, appSettings)
        {
        }

        public override IEnumerable<ArticleCatalogLeaf> ProduceArticleList(ICatalogItem catalogItem)
        {
            var familyCatalog = ProductService.GetCatalog("Family", catalogItem.Item)
                                ?? throw new System.Exception($"Article Catalog could not be created. (Root-Item: '{catalogItem.Id}')");

            var catalogLeafs = BuildCatalogStructureAsLeafsFrom(familyCatalog.ToList());
            // Single requires CreateLeavesBy to return exactly one leaf for the one input item;
            // otherwise it throws.
            var underLineLeaf = CreateLeavesBy(catalogItem.Yield(), string.Empty).Single();
            underLineLeaf.Children.AddRange(catalogLeafs);

            yield return underLineLeaf;
        }

        /// <summary>
        /// Example: items [A1, F1, A2], where F1 holds [A3, F2], give [A1, A2, F1{A3}, F2].
        /// Articles come before all folders, whatever the input order.
        /// </summary>
        private List<ArticleCatalogLeaf> BuildCatalogStructureAsLeafsFrom(IList<CatalogItem> catalogItems)
        {
            var leaves = new List<ArticleCatalogLeaf>();

            var folders = new List<CatalogItem>();
            FillFoldersAndArticlesOfFirstLayer(catalogItems, folders, leaves);

            AddFolderToLeafs(folders, leaves);

            return leaves;
        }

        private void AddFolderToLeafs(List<CatalogItem> folders, List<ArticleCatalogLeaf> leaves)
        {
            foreach (var folder in folders)
            {
                // The returned list holds all of the folder's first-layer children. Only the
                // folders among them are taken here, because the articles are already inside the
                // folder leaf.
                var subFolders = AddFolderToFirstLeafLayer(folder, leaves)
                    .Where(item => item.IsFolder);

                foreach (var subFolder in subFolders)
                {
                    AddSubFolderToSameLeafLayerAsParentFolder(subFolder, leaves);
                }
            }
        }

        private void FillFoldersAndArticlesOfFirstLayer(IList<CatalogItem> catalogItems, List<CatalogItem> folders, List<ArticleCatalogLeaf> leaves)
        {
            foreach (var catalogItem in catalogItems)
            {
                if (catalogItem.IsFolder)
                {
                    folders.Add(catalogItem);
                }
                else
                {
                    leaves.AddRange(CreateLeavesBy(catalogItem.Yield(), string.Empty));
                }
            }
        }

        private IEnumerable<ICatalogItem> AddFolderToFirstLeafLayer(ICatalogItem folder, List<ArticleCatalogLeaf> leaves)
        {
            var folderLeaf = CreateLeavesBy(folder.Yield(), string.Empty).First();
            var catalog = ArticleCatalogGenerator.GetFlatCatalog(folder, ProductService);

            var firstLayerChildren = catalog.GetChildren(null, null, null, catalog.Root).ToList();
            // Only non-folder children become children of the folder leaf. They receive the flat
            // catalog's root Id, where the other calls pass an empty string.
            var childrenLeaves = CreateLeavesBy(firstLayerChildren.Where(item => !item.IsFolder), catalog.Root.Id);

            folderLeaf.Children.AddRange(childrenLeaves);
            leaves.Add(folderLeaf);

            return firstLayerChildren;
        }

        /// <summary>
        /// Adds the subfolder as a leaf beside its parent folder; this method adds no children to
        /// it.
        /// </summary>
        private void AddSubFolderToSameLeafLayerAsParentFolder(ICatalogItem folder, List<ArticleCatalogLeaf> leaves)
        {
            var folderLeaf = CreateLeavesBy(folder.Yield(), string.Empty).First();
            leaves.Add(folderLeaf);
        }
    }
}
