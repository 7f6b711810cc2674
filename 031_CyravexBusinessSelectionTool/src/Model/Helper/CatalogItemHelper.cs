/*
 * Reads catalog structure and catalog-item properties through an IProductService, and walks the
 * parent links of catalog items. Child lookups recurse downward through GetCatalog calls.
 * GetParent and TryGetDeviceFamily climb ParentCatalogItem links until an item matches or the root
 * is reached. The property readers fetch one named value by item or family id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
    public static class CatalogItemHelper
    {
        /// <summary>
        /// Starts from the parent's Item rather than from catalogItem, so the result is every
        /// descendant of the parent; an item with no parent yields an empty sequence.
        /// </summary>
        public static IEnumerable<CatalogItem> GetChildren(IProductService productService, CatalogItem catalogItem)
        {
            if (null == catalogItem.ParentCatalogItem)
            {
                return Enumerable.Empty<CatalogItem>();
            }
            return GetChildrenRecursive(productService, catalogItem.ParentCatalogItem.Item);
        }

        /// <summary>
        /// Collects all direct children before descending, then appends each child's subtree in
        /// turn; for A with children B and C, where B has child D, the result is B, C, D.
        /// GetCatalog is called once per visited item.
        /// </summary>
        public static IEnumerable<CatalogItem> GetChildrenRecursive(IProductService productService, CatalogItem catalogItem)
        {
            var catalogItemList = new List<CatalogItem>();

            // ToList materialises the children once, so AddRange and the loop below work on the
            // same items.
            var childs = productService.GetCatalog(catalogItem.Source, catalogItem).ToList();
            catalogItemList.AddRange(childs);

            foreach (var child in childs)
            {
                catalogItemList.AddRange(GetChildrenRecursive(productService, child));
            }

            return catalogItemList;
        }

        public static bool GetCompareable(string familyOrFolderName, IProductService productService)
        {
            return productService.GetPropertyValueById(familyOrFolderName, "Compareable").AsBool();
        }

        /// <summary>
        /// Non-filter items give null without a property lookup; GetFilterType follows the same
        /// rule.
        /// </summary>
        public static string GetFilterDataSource(CatalogItem catalogItem, IProductService productService)
        {
            if (!catalogItem.IsFilter)
            {
                return null;
            }
            return productService.GetPropertyValueById(catalogItem.Id, "DataSource").AsString();
        }

        public static string GetFilterType(CatalogItem catalogItem, IProductService productService)
        {
            if (!catalogItem.IsFilter)
            {
                return null;
            }
            return productService.GetPropertyValueById(catalogItem.Id, "FilterType").AsString();
        }

        /// <summary>
        /// Tests the start item first, so a matching start item is itself returned; otherwise it
        /// climbs until the predicate holds, and returns null once an item has no parent.
        /// </summary>
        public static ICatalogItem GetParent(ICatalogItem catalogItem, Func<ICatalogItem,bool> predicat)
        {
            while (true)
            {
                if(null == catalogItem)
                    throw new ArgumentNullException(nameof(catalogItem));
                if (null == predicat)
                    throw new ArgumentNullException(nameof(predicat));

                if (predicat(catalogItem))
                    return catalogItem;

                if (null == catalogItem.ParentCatalogItem)
                    return null;

                catalogItem = catalogItem.ParentCatalogItem;
            }
        }

        public static bool IsSpecialDeviceTypeElement(CatalogItem catalogItem, string deviceFamily)
        {
            if (null == catalogItem)
            {
                return false;
            }

            if (String.IsNullOrEmpty(deviceFamily))
            {
                return false;
            }

            // Only the Controller family has special elements, namely the three ids below; any
            // other family gives false.
            if (deviceFamily == "Controller")
            {
                if (catalogItem.Id == "ET200_SP" || catalogItem.Id == "ET200_S" || catalogItem.Id == "ET200_PRO")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Climbs through ParentCatalogItem.Item until an item of type DeviceFamily is found, then
        /// wraps its Id and Position; a null start or reaching the root gives null.
        /// </summary>
        public static DeviceFamily TryGetDeviceFamily(this CatalogItem catalogItem)
        {
            while (true)
            {
                if (null == catalogItem)
                {
                    return null;
                }
                if (catalogItem.CatalogItemType == "DeviceFamily")
                {
                    return new DeviceFamily(catalogItem.Id) {CatalogPosition = catalogItem.Position};
                }
                catalogItem = catalogItem.ParentCatalogItem?.Item;
            }
        }
    }
}
