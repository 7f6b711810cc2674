/*
 * Builds the system-components tree of a device type for printing. A virtual catalog leaf and a
 * virtual parent device for the type are used to query the product service. The catalog is then
 * descended recursively until folders that hold articles are found. Those articles are grouped
 * into folder nodes by the text of their parent catalog item, and each article becomes a leaf with
 * its Mlfb, name and hyperlink.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Collectors
{
    internal class IpcSystemComponentsCollector : IIpcSystemComponentsCollector
    {
        private readonly IProductService _productService;
        private readonly HyperlinkBuilder _hyperlinkBuilder;

        public IpcSystemComponentsCollector(IProductService productService, HyperlinkBuilder hyperlinkBuilder)
        {
            _productService = productService;
            _hyperlinkBuilder = hyperlinkBuilder;
        }
        public IEnumerable<IpcArticleTreeItem> SystemComponents(string deviceType)
        {
            // The leaf's Id is used as both arguments of the catalog position lookup and as its
            // Source, so the filter query treats it as the selected catalog node of this device
            // type.
            CatalogItem virtualLeaf = new CatalogItem(deviceType, string.Empty);
            virtualLeaf.Position = _productService.GetCatalogPosition(virtualLeaf.Id, virtualLeaf.Id);
            virtualLeaf.Source = virtualLeaf.Id;
            var virtualParentFolder = new Device(deviceType, deviceType);
            var articles = GetArticlesFromCatalog(null, _productService.GetFilteredItems(null, virtualParentFolder, null, virtualLeaf).ToList());

            // GroupBy keeps the order in which parent texts first appear, so the folder nodes
            // follow the catalog order. Articles whose parents share the same text are merged into
            // one folder node.
            return articles.GroupBy(a => a.ParentCatalogItem.Text)
                .Select(x => x.Key)
                .Select(folder =>
                    new IpcArticleTreeItem
                    {
                        IsArticle = false,
                        Name = folder,
                        Children = CreateBranch(articles.Where(a => a.ParentCatalogItem.Text == folder)).ToList()
                    }).ToList();
        }

        /// <summary>
        /// Collects articles from a folder, excluding article type "A". If the folder yields none,
        /// or folder is null as on the first call, each subfolder is searched recursively. A
        /// subfolder's own filtered items become the subfolders of the next level. Descent
        /// therefore stops at the first level that yields articles, and deeper folders below it are
        /// not visited.
        /// </summary>
        private List<CatalogItem> GetArticlesFromCatalog(CatalogItem folder, IEnumerable<CatalogItem> subFolders)
        {
            var articles = new List<CatalogItem>();
            if (folder != null)
            {
                articles = _productService.GetFilteredItems(null, null, null, folder)
                    .Where(x => x.IsArticle && x.ArticleType != "A").ToList();
            }

            if (!articles.Any())
            {
                foreach (var subFolder in subFolders)
                {
                    var subCatalogItems = _productService.GetFilteredItems(null, null, null, subFolder);
                    articles.AddRange(GetArticlesFromCatalog(subFolder, subCatalogItems));
                }
            }

            return articles;
        }

        /// <summary>
        /// The article leaves get an empty Children list, so tree flattening for pricing finds no
        /// further nodes under them.
        /// </summary>
        private IEnumerable<IpcArticleTreeItem> CreateBranch(IEnumerable<CatalogItem> leaves)
        {
            return leaves.Select(i => new IpcArticleTreeItem
            {
                Children = new List<IpcArticleTreeItem>(),
                IsArticle = true,
                Mlfb = i.Mlfb,
                Hyperlink = _hyperlinkBuilder.BuildNodeHyperlink(i.Mlfb),
                Name = i.Text
            });
        }
    }
}
