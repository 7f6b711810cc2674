/*
 * Presents part of a product catalog, starting at a chosen root item. It asks the product service
 * for children, filtering and recursive listing. Narrower views are created by searching below the
 * current root for an item with a given id.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CatalogItem = Cyravex.Business.SelectionTool.Model.CatalogItem;

namespace Cyravex.SelectionTool.Platform.Product
{
    internal class SubCatalog : ICatalog
    {
        private readonly string _catalogId;
        private readonly CultureInfo _culture;
        private readonly IProductService _productService;

        public SubCatalog(ICatalogItem root, IProductService productService, CultureInfo culture, string catalogId)
        {
            _productService = productService;
            _culture = culture;
            _catalogId = catalogId;
            Root = root;
        }

        public ICatalogItem Root { get; }

        /// <summary>
        /// Walks every descendant of the root's model item through the helper and keeps those that
        /// match the predicate. When Root is null, null is passed in as the starting item.
        /// </summary>
        public IEnumerable<ICatalogItem> GetAllItems(Predicate<ICatalogItem> predicate)
        {
            return Cyravex.Business.SelectionTool.Model.Helper.CatalogItemHelper.GetChildrenRecursive(_productService, Root?.Item).Where(predicate.Invoke);
        }

        /// <summary>
        /// Leaves filtering to the product service. The item must not be null, because its Item is
        /// read.
        /// </summary>
        public virtual IEnumerable<ICatalogItem> GetChildren(ISolutionGraph solutionGraph, Device device, Slot slot, ICatalogItem item)
        {
            return _productService.GetFilteredItems(slot, device, solutionGraph, item.Item);
        }

        /// <summary>
        /// Searches level by level, fetching each node's children only when that node does not
        /// match. The first match in that order becomes the root of a new catalog that shares this
        /// service, culture and catalog id. If no id matches, the result is null.
        /// </summary>
        public ICatalog GetSubCatalog(string newRootId)
        {
            var children = new Queue<CatalogItem>(_productService.GetCatalog(_catalogId, Root?.Item));

            while (children.Count > 0)
            {
                var child = children.Dequeue();
                if (child.Id == newRootId)
                {
                    return new SubCatalog(child, _productService, _culture, _catalogId);
                }

                var childCatalog = _productService.GetCatalog(_catalogId, child);
                foreach (var grandChild in childCatalog)
                {
                    children.Enqueue(grandChild);
                }
            }

            return null;
        }
    }
}
