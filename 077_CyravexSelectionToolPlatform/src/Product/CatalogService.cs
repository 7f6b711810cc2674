/*
 * Turns the flat list of catalog entities stored for an id into a tree of catalog nodes. Entities
 * are optionally cut to a depth, the one with the shortest Position becomes the root, children are
 * attached by dotted Position prefixes, and the entity tree is then converted node by node into
 * model types chosen by ItemType.
 */
using Cyravex.Business.SelectionTool.Model.Catalog;
using Cyravex.Business.SelectionTool.Model.Catalog.Exception;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;

namespace Cyravex.SelectionTool.Platform.Product;

public class CatalogService : Cyravex.Business.SelectionTool.Model.Catalog.ICatalogService
{
    private readonly IProductDatabaseService _productDatabaseService;

    public CatalogService(IProductDatabaseService productDatabaseService)
    {
        _productDatabaseService = productDatabaseService;
    }

    /// <summary>
    /// A null or empty id throws before any database call; depth counts the dots in Position, so
    /// depth 1 keeps "1" and "1.2" but drops "1.2.3".
    /// </summary>
    public ICatalogNode GetCatalogFor(string id, int depth)
    {
        if (string.IsNullOrEmpty(id))
        {
            throw new InvalidDeviceTypeIdException("id is null or empty");
        }

        var result = _productDatabaseService.GetCatalog(id);

        return ToCatalog(catalog: ToTree(entities: Prune(result, depth).ToList()));
    }

    public ICatalogNode GetCatalogFor(string id)
    {
        return GetCatalogFor(id, int.MaxValue);
    }

    /// <summary>
    /// int.MaxValue means no limit and skips the filter; depth is absolute, not measured from the
    /// root.
    /// </summary>
    private static IEnumerable<CatalogItemEntity> Prune(IEnumerable<CatalogItemEntity> entities, int targetDepth)
    {
        if (targetDepth != int.MaxValue)
        {
            return entities.Where(e => GetDepth(e) <= targetDepth);
        }

        return entities;
    }

    /// <summary>
    /// Entities that the child rule never reaches from the root stay in the list and are left out
    /// of the tree.
    /// </summary>
    private static CatalogItemEntity ToTree(ICollection<CatalogItemEntity> entities)
    {
        var rootItem = entities
            .OrderBy(e => e.Position.Length)
            .FirstOrDefault();

        if(rootItem == null)
        {
            throw new CatalogNullException(rootItem, "Catalog is Empty");
        }

        entities.Remove(rootItem);

        InsertChildrenByPosition(catalog: rootItem, entities: entities);
        return rootItem;
    }

    /// <summary>
    /// The matches are copied with ToList before looping because items are removed from entities
    /// while the loop and its recursion run; siblings are sorted by Position as text, so "1.10"
    /// comes before "1.2".
    /// </summary>
    private static void InsertChildrenByPosition(CatalogItemEntity catalog, ICollection<CatalogItemEntity> entities)
    {
        foreach (var item in entities
                     .Where(e => IsChild(e, catalog))
                     .OrderBy(e => e.Position)
                     .ToList())
        {
            catalog.Children.Add(item);
            entities.Remove(item);
            InsertChildrenByPosition(catalog: item, entities: entities);
        }
    }

    private static ICatalogNode ToCatalog(CatalogItemEntity catalog)
    {
        var node = ConvertEntityToCatalogNode(catalog);

        foreach (var child in catalog.Children)
        {
            node.InsertBack(ToCatalog(child));
        }

        return node;
    }

    private static bool IsChild(CatalogItemEntity maybeChild, CatalogItemEntity parent)
    {
        if (maybeChild.Position.StartsWith(parent.Position) && maybeChild.Position.Length > parent.Position.Length
            && maybeChild.Position[parent.Position.Length] == '.')
            return !maybeChild.Position[(parent.Position.Length + 1)..].Contains('.');
        return false;
    }

    private static ICatalogNode ConvertEntityToCatalogNode(CatalogItemEntity entity)
    {
        // Unknown item types become UnspecifiedCatalogItem; an article passes its Id twice.
        return entity.ItemType switch
        {
            "DeviceType" => new Cyravex.Business.SelectionTool.Model.Catalog.Catalog(entity.Text, entity.Id),
            "Folder" => new FolderCatalogItem(entity.Text, entity.Id),
            "Article" => new ArticleCatalogItem(entity.Text, entity.Id, entity.Id),
            "Command" => new CommandCatalogItem(entity.Text, entity.Id),
            _ => new UnspecifiedCatalogItem(entity.Text, entity.Id),
        };
    }

    internal static int GetDepth(CatalogItemEntity e)
    {
        return e.Position.Split(".").Length - 1;
    }
}
