/*
 * A catalog visitor base in which every per-kind handler falls back to DoDefault, which returns
 * default(T): null for reference types and zero or false for value types. Subclasses override only
 * the node kinds they care about and can override DoDefault to change the fallback for the rest.
 */
namespace Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

public abstract class CatalogVisitorBase<T> : ICatalogVisitor<T>
{
    public virtual T DoForAccessoryCatalogItem(AccessoryCatalogItem item) =>
        DoDefault(item);

    public virtual T DoForArticleCatalogItem(ArticleCatalogItem item) =>
        DoDefault(item);

    public virtual T DoForCommandCatalogItem(CommandCatalogItem item) =>
        DoDefault(item);

    public virtual T DoForFolderCatalogItem(FolderCatalogItem item) =>
        DoDefault(item);

    public virtual T DoForPluginCatalogItem(PluginCatalogItem item) =>
        DoDefault(item);

    public virtual T DoForSmartFolderCatalogItem(SmartFolderCatalogItem item) =>
        DoDefault(item);

    public virtual T DoForDeviceTypeCatalogItem(DeviceTypeCatalogItem item) =>
        DoDefault(item);

    public virtual T DoForUnspecifiedCatalogItem(UnspecifiedCatalogItem item) =>
        DoDefault(item);

    public virtual T DoForCatalog(Catalog catalog) => 
        DoDefault(catalog);

    protected virtual T DoDefault(ICatalogNode item)
    {
        return default!;
    }
}
