/*
 * Catalog message that carries, besides the sender and metadata token, the catalog item to create,
 * stored as given.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;

internal class CreateCatalogItemMessage : CatalogMessage
{
    internal CreateCatalogItemMessage(object sender, CatalogMetaInfos token, ICatalogItem catalogItem) : base(sender, token)
    {
        CatalogItem = catalogItem;
    }

    public ICatalogItem CatalogItem { get; }
}
