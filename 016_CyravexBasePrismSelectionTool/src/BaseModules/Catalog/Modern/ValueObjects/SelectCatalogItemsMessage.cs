/*
 * Catalog message that carries, besides the sender and metadata token, one catalog item to select,
 * stored as given.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;

internal class SelectCatalogItemsMessage : CatalogMessage
{
    public SelectCatalogItemsMessage(object sender, CatalogMetaInfos token, ICatalogItem catalogItem) : base(sender, token)
    {
        CatalogItem = catalogItem;
    }

    public ICatalogItem CatalogItem { get; }
}
