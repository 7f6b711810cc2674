using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Specific.StarterKits
{
    /// <summary>
    /// This class is a pure helper. Just it contains functions for the <see cref="StarterKitsConfigurator"/>.
    /// </summary>
    public static class StarterKitsHelper
    {
        /// <summary>
        /// Name of the starter kits folder.
        /// </summary>
        public const string StarterKitsFolder = "StarterKits";

        /// <summary>
        /// Gets all catalog items of the <paramref name="catalogItem"/> recursivly.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="allArticles">The list for articles.</param>
        /// <param name="catalogItem">The catalog item.</param>
        /// <param name="productService">The product service.</param>
        private static void GetCatalogItemsRecursive(string deviceFamily, ICollection<CatalogItem> allArticles, CatalogItem catalogItem, IProductService productService)
        {
            // Children are materialised once so the Any test and the loop share one catalog call.
            var childrenOfCatalogItem = productService.GetCatalog(deviceFamily, catalogItem).ToList();
            foreach (CatalogItem item in childrenOfCatalogItem)
            {
                // Tests whether any sibling is an article, not this item, so every child of such a
                // node is added, category or not.
                if (childrenOfCatalogItem.Any(item => item.IsArticle))
                {
                    allArticles.Add(item);
                }
                // Recursion continues below every child whether or not it was added, so the whole
                // subtree is visited.
                GetCatalogItemsRecursive(deviceFamily, allArticles, item, productService);
            }
        }

        /// <summary>
        /// Gets all starter kit catalog items for device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="productService">The product service.</param>
        public static IEnumerable<CatalogItem> GetStarterKitCatalogItemsForDeviceType(string deviceType, IProductService productService)
        {
            var deviceFamily = productService.GetDeviceFamily(deviceType);
            // The device type serves as the catalog root, positioned at its family's catalog
            // position.
            var rootItem = new CatalogItem(deviceType, string.Empty, null, null, null) { Position = deviceFamily.CatalogPosition };
            var childrenOfRoot = productService.GetCatalog(deviceFamily.Name, rootItem).ToList();

            var allArticles = new List<CatalogItem>();
            // Same sibling rule as GetCatalogItemsRecursive, applied to the root's direct
            // children.
            foreach (CatalogItem item in childrenOfRoot)
            {
                if (childrenOfRoot.Any(item => item.IsArticle))
                {
                    allArticles.Add(item);
                }
                GetCatalogItemsRecursive(deviceFamily.Name, allArticles, item, productService);
            }

            // Only the collected items belonging to the given device type are returned; the filter
            // is lazy.
            return allArticles.Where(item => productService.IsMemberOfDeviceType(item.Id, deviceType));
        }

        /// <summary>
        /// Gets all starter kit articles for the starter kit device type.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="starterKitDeviceType">Type of the starter kit device.</param>
        public static IEnumerable<string> GetStarterKitDeviceTypeArticles(IProductService productService, string starterKitDeviceType)
        {
            // Restricted with the E editions mode.
            return productService.GetArticlesForDeviceType(starterKitDeviceType, editionsFilterMode: EditionsFilterMode.Use);
        }
        
        /// <summary>
        /// Gets all catalog items (category, article etc.) of a device family.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="catalogItem">The catalog item.</param>
        /// <param name="productService">The product service.</param>
        public static IEnumerable<CatalogItem> GetStarterKits(string deviceFamily, CatalogItem catalogItem, IProductService productService)
        {
            return productService.GetCatalog(deviceFamily, catalogItem);
        }
        
        /// <summary>
        /// Gets the device type for the starter kit article.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="article">The article.</param>
        public static string GetStarterKitsArticleDeviceType(IProductService productService, Article article)
        {
            // Returns null when the article has no device type in E editions mode.
            return productService.GetDeviceTypeIdsForArticle(article.Mlfb, EditionsFilterMode.Use).FirstOrDefault();
        }

        /// <summary>
        /// Gets the first device type of the device family.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="catalogItem">The catalog item.</param>
        /// <param name="productService">The product service.</param>
        public static string GetStarterKitsDeviceType(DeviceFamily deviceFamily, CatalogItem catalogItem, IProductService productService)
        {
            string deviceType = null;
            List<CatalogItem> starterKitsDeviceList = GetStarterKits(deviceFamily.Name, catalogItem, productService).ToList();
            // Returns null for an empty catalog node.
            if (starterKitsDeviceList.Any())
            {
                var firstArticleOrDeviceType = starterKitsDeviceList.First();
                // The first child counts as a device type if its id is a known device type id;
                // otherwise its article number's first device type is used, which throws if there
                // is none.
                if(productService.GetAllDeviceTypeIds(EditionsFilterMode.Use).Any(d => d == firstArticleOrDeviceType.Id))
                    deviceType = firstArticleOrDeviceType.Id;
                else
                    deviceType = productService.GetDeviceTypeIdsForArticle(firstArticleOrDeviceType.Mlfb).First();
            }

            return deviceType;
        }

        /// <summary>
        /// Gets the starter kits device types. Returns all StarterKitsDeviceTypes mlfbs from device type properties.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="deviceType">Type of the device.</param>
        public static IEnumerable<ValueWithUnit> GetStarterKitsDeviceTypes(IProductService productService, string deviceType)
        {
            // Returns null, not an empty sequence, for a null or empty device type, so callers
            // must check for null.
            return string.IsNullOrEmpty(deviceType)
                ? null
                : productService.GetArticlePropertyValues(deviceType, "StarterKitsDeviceType");
        }
        
        /// <summary>
        /// Returns <see langword="true"/> if the article is a starter kit, otherwise <see langword="false"/>.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="productService">The product service.</param>
        public static bool IsStarterKit(string mlfb, IProductService productService)
        {
            // A null or empty article number is never a starter kit and skips the service call.
            return !string.IsNullOrEmpty(mlfb) && productService.IsMemberOfArticleGroup(mlfb, "StarterKit");
        }

        /// <summary>
        /// Returns <see langword="true"/> if the starter kit is available, otherwise <see langword="false"/>.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="nonPersistentProductService">The service for missing articles.</param>
        /// <param name="mlfb">The mlfb.</param>
        public static bool IsStarterKitAvailable(IProductService productService, INonPersistentProductService nonPersistentProductService, string mlfb)
        {
            // A null or empty article number counts as available.
            return string.IsNullOrEmpty(mlfb) || nonPersistentProductService.IsProductAvailable(mlfb);
        }
    }
}
