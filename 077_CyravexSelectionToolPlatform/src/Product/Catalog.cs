/*
 * Builds a catalog whose root item is made from the catalog id alone, with its display text looked
 * up for the given culture, and hands that root to the SubCatalog base.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Globalization;

namespace Cyravex.SelectionTool.Platform.Product;

internal class Catalog : SubCatalog
{
    public Catalog(IProductService productService, CultureInfo culture, string catalogId) 
        : base(GetRootItem(catalogId, productService, culture), productService, culture, catalogId)
    {
    }

    /// <summary>
    /// The root gets item type DeviceType, no parent and position "0".
    /// </summary>
    private static CatalogItem GetRootItem(string source, IProductService productService, CultureInfo cultureInfo)
    {
        var text = productService.GetIdText(source, cultureInfo);

        return new CatalogItem(catalogId: source, text: text, articleType: null, catalogItemType: "DeviceType", parentCatalogItem: null)
        {
            Source = source,
            Position = "0"
        };
    }
}
