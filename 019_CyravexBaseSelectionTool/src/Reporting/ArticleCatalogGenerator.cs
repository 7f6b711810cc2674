using Cyravex.Base.SelectionTool.Reporting.Catalogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.SelectionTool.Reporting;

public static class ArticleCatalogGenerator
{
    /// <summary>
    /// Builds a two-level flat catalog for the item.
    /// </summary>
    public static ICatalog GetCatalog(ICatalogItem catalogItem, IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(catalogItem);
        ArgumentNullException.ThrowIfNull(productService);

        var id = catalogItem.Id;
        var newCatalogItem = catalogItem;
        // NOTE: Article Catalog die source wird in einigen Stellen für den Zugriff auf das Katalogsystem genutzt (bspw. Service.ConvertToLocalCatalogItem: Annahme das es auf das ArticleCatalog System zugreifen möchte).
        //       Da die CltSla ein eigenes Catalog Item haben, aber das ArticleCatalog System genutzt werden soll, muss in den Fällen die CltSla einer Familie die Source geändert werden.
        if (catalogItem.Item.Source == "Family")
        {
            newCatalogItem = new CatalogItem(newCatalogItem.Id, null, null, null, null, true)
            {
                Position = productService.GetDeviceCatalogPosition(newCatalogItem.Id),
                Source = newCatalogItem.Id
            };
        }
        
        return new FlatCatalog(newCatalogItem, 2, productService);
    }

    /// <summary>
    /// Same as above without the family handling, with a configurable depth.
    /// </summary>
    public static ICatalog GetFlatCatalog(ICatalogItem catalogItem, IProductService productService, int maxTreeLevel = 2)
    {
        return new FlatCatalog(catalogItem, maxTreeLevel, productService);
    }
}
