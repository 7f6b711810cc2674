/*
 * Builds one merged accessory tree for printing from the catalogs of several IPC items.
 * CollectDistinct walks each item's flattened accessory catalog and passes every node through
 * AddAccessoryDistinct. All items share one list, so a node already present with the same Mlfb and
 * name is not added twice. Folders are always placed at the top level, and articles go under the
 * folder they were found in. Articles left at the top level are then moved into one group item
 * with no name that is appended to the end of the list.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Reporting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Collectors
{
    public class IpcAccessoriesCollector : IIpcAccessoriesCollector
    {
        private readonly IProductService _productService;
        private readonly HyperlinkBuilder _hyperlinkBuilder;

        public IpcAccessoriesCollector(IProductService productService, HyperlinkBuilder hyperlinkBuilder)
        {
            _productService = productService;
            _hyperlinkBuilder = hyperlinkBuilder;
        }

        public IEnumerable<IpcArticleTreeItem> CollectDistinct(IEnumerable<ICatalogItem> fromIpcTypes)
        {
            // One list is shared by all IPC items, so the duplicate checks in the helpers also see
            // accessories collected from earlier items.
            var accessories = new List<IpcArticleTreeItem>();

            foreach (var ipc in fromIpcTypes)
            {
                AddAccessories(ipc, accessories);
            }

            // Runs after every item has been added, because only then is it known which articles
            // ended up without a folder.
            MoveAccessoriesWithoutParents(accessories);

            return accessories;
        }

        /// <summary>
        /// Only top-level entries are checked, and an article there was added with no parent
        /// folder. Example: [FolderA, Art1, Art2] becomes [FolderA, group{Art1, Art2}]. Articles
        /// with a null or empty Mlfb stay at the top level.
        /// </summary>
        private static void MoveAccessoriesWithoutParents(ICollection<IpcArticleTreeItem> accessoriesTree)
        {
            var accessoriesWithoutParent = accessoriesTree
                .Where(a => !string.IsNullOrEmpty(a.Mlfb) && a.IsArticle).ToList();

            if (!accessoriesWithoutParent.Any())
            {
                return;
            }

            // The group has no Mlfb or name of its own. Its Children is the same list that drives
            // the removal below, so removing entries from the tree leaves the group's children in
            // place.
            accessoriesTree.Add(new IpcArticleTreeItem
            {
                Children = accessoriesWithoutParent,
                IsArticle = false
            });

            foreach (var toBeRemoved in accessoriesWithoutParent)
            {
                accessoriesTree.Remove(toBeRemoved);
            }
        }

        private void AddAccessories(ICatalogItem ipc, ICollection<IpcArticleTreeItem> accessoriesTree)
        {
            // If GetCatalog returns null for the IPC's Id, reading Root throws a
            // NullReferenceException.
            var accessories = ArticleCatalogGenerator.GetFlatCatalog(_productService.GetCatalog(ipc.Id)!.Root, _productService);

            // Only the root's direct children are passed in, with no parent. Deeper nodes are
            // reached through the folder recursion.
            foreach (var accessory in accessories.GetChildren(null, null, null, accessories!.Root))
            {
                AddAccessoryDistinct(accessory, accessoriesTree);
            }
        }

        private void AddAccessoryDistinct(ICatalogItem accessory, ICollection<IpcArticleTreeItem> accessoriesTree,
            IpcArticleTreeItem? parentTreeItem = null)
        {
            var newTreeItem = ConvertToPrintableAccessory(accessory);
            // The tree is flattened through Children so that the duplicate checks below look past
            // the top level.
            var flattenedAccessoryTree = accessoriesTree.DepthFlatten(a => a.Children);

            if (newTreeItem.IsArticle)
            {
                AddAccessoryToTree(accessory, accessoriesTree, parentTreeItem, flattenedAccessoryTree, newTreeItem);
            }
            else
            {
                AddFolderToTree(accessory, accessoriesTree, flattenedAccessoryTree, newTreeItem);
            }
        }

        /// <summary>
        /// A folder is added to the top level even when it was found inside another folder, so
        /// nested folders end up as siblings. If a folder with the same Mlfb and name already
        /// exists, that folder is reused and the children of both occurrences merge under it. Two
        /// folders whose Mlfb is null match when their names are equal.
        /// </summary>
        private void AddFolderToTree(ICatalogItem accessory, ICollection<IpcArticleTreeItem> accessoriesTree,
            IEnumerable<IpcArticleTreeItem> flattenedAccessoryTree, IpcArticleTreeItem newTreeItem)
        {
            if (!ContainsElement(accessory, flattenedAccessoryTree))
            {
                accessoriesTree.Add(newTreeItem);
            }
            else
            {
                newTreeItem = flattenedAccessoryTree.First(e => e.Mlfb == newTreeItem.Mlfb && e.Name == newTreeItem.Name);
            }

            // Children are handled recursively with this folder as their parent, so articles land
            // under their nearest folder.
            foreach (var accessoryChildren in accessory.GetChildren()!)
            {
                AddAccessoryDistinct(accessoryChildren, accessoriesTree, newTreeItem);
            }
        }

        /// <summary>
        /// An article already present anywhere in the tree is dropped, so the first occurrence
        /// across all IPC items wins.
        /// </summary>
        private static void AddAccessoryToTree(ICatalogItem accessory, ICollection<IpcArticleTreeItem> accessoriesTree,
            IpcArticleTreeItem? parentTreeItem, IEnumerable<IpcArticleTreeItem> flattenedAccessoryTree, IpcArticleTreeItem newTreeItem)
        {
            if (ContainsElement(accessory, flattenedAccessoryTree))
            {
                return;
            }

            if (parentTreeItem != null)
            {
                parentTreeItem.Children.Add(newTreeItem);
            }
            else
            {
                accessoriesTree.Add(newTreeItem);
            }
        }

        /// <summary>
        /// Name is set from Text in ConvertToPrintableAccessory, so comparing Name with Text
        /// compares the same source field on both sides.
        /// </summary>
        private static bool ContainsElement(ICatalogItem accessory, IEnumerable<IpcArticleTreeItem> flattenedAccessoryTree)
        {
            return flattenedAccessoryTree.Any(a => a.Mlfb == accessory.Mlfb && a.Name == accessory.Text);
        }

        /// <summary>
        /// The hyperlink is built from the Mlfb for folders as well as for articles.
        /// </summary>
        private IpcArticleTreeItem ConvertToPrintableAccessory(ICatalogItem catalogItem)
        {
            var treeItem = new IpcArticleTreeItem
            {
                IsArticle = !catalogItem.IsFolder,
                Mlfb = catalogItem.Mlfb,
                Hyperlink = _hyperlinkBuilder.BuildNodeHyperlink(catalogItem.Mlfb),
                Name = catalogItem.Text,
                Children = new List<IpcArticleTreeItem>()
            };

            return treeItem;
        }
    }
}
