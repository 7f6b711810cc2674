/*
 * Finds the catalog item for an article order number. It searches first the catalogs of the device
 * types the product service reports for that article, in the order given, and then falls back to
 * the "Family" catalog. The result pairs the item with the device type id whose catalog held it,
 * or, on fallback, with the article's first device type id.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper
{
    public class CatalogItemLocator
    {
        private readonly IProductService _productService;
        
        public CatalogItemLocator(IProductService productService)
        {
            _productService = productService;
        }
        
        /// <summary>
        /// This will search for an mlfb in all catalogs.
        /// </summary>
        /// <param name="mlfb">MLFB</param>
        /// <returns>Tuple of catalog item and device type id</returns>
        public (ICatalogItem, string) FindItemForArticle(string mlfb)
        {
            var itemAndType = FindItemForArticleInDeviceTypeCatalogs(mlfb);
            // FirstOrDefault on a value tuple yields (null, null) when no device type catalog
            // holds the article, which the Item1 check detects. The fallback item and device type
            // id may then still be null.
            return itemAndType.Item1 is null
                ? (FindItemForArticleInFamilyCatalog(mlfb), DeviceType(mlfb))
                : itemAndType;
        }

        private string DeviceType(string mlfb)
        {
            return _productService.GetDeviceTypeIdsForArticle(mlfb).FirstOrDefault();
        }

        public (ICatalogItem, string) FindItemForArticleInDeviceTypeCatalogs(string mlfb)
        {
            return _productService.GetDeviceTypeIdsForArticle(mlfb)
                .Select(dt => (FindItemInCatalog(mlfb, dt), dt))  // (catalogItem, deviceTypeId)
                .FirstOrDefault(cidt => cidt.Item1 != null);
        }

        public ICatalogItem FindItemForArticleInFamilyCatalog(string mlfb)
        {
            return FindItemInCatalog(mlfb, "Family");
        }

        private ICatalogItem FindItemInCatalog(string mlfb, string catalogId)
        {
            return _productService.GetCatalog(catalogId)
                .GetAllItems(i => i.Mlfb == mlfb).FirstOrDefault();
        }
    }
}
