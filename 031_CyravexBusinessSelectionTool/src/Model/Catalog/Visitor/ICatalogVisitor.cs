/*
 * Declares one callback per catalog item class, plus one for the catalog itself, so that
 * ICatalogNode.Visit can dispatch to the matching method and return its T.
 */
namespace Cyravex.Business.SelectionTool.Model.Catalog.Visitor
{
    /// <summary>
    /// Visitor Pattern für Catalog.
    /// </summary>
    public interface ICatalogVisitor<out T>
    {
        T DoForAccessoryCatalogItem(AccessoryCatalogItem item);
        T DoForArticleCatalogItem(ArticleCatalogItem item);
        T DoForCommandCatalogItem(CommandCatalogItem item);
        T DoForFolderCatalogItem(FolderCatalogItem item);
        T DoForPluginCatalogItem(PluginCatalogItem item);
        T DoForSmartFolderCatalogItem(SmartFolderCatalogItem item);
        T DoForDeviceTypeCatalogItem(DeviceTypeCatalogItem item);
        T DoForUnspecifiedCatalogItem(UnspecifiedCatalogItem item);
        /// <summary>
        /// The catalog itself is a visit target of its own, separate from its items.
        /// </summary>
        T DoForCatalog(Catalog catalog);
    }
}
