/*
 * Converts a plugin catalog tree into catalog items for the presenter. The public Create picks a
 * builder by the runtime type of the node. Configurators, configurator items, groupings and
 * articles become wrapper objects that build their own children later. Folders and unrecognised
 * nodes become plain CatalogItem folders whose children are built right away. Every node gets a
 * dotted position string made from its parent's position and its index.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;

internal class PluginCatalogFactory
{
    /// <summary>
    /// Builds children eagerly into the folder's Children collection, passing the folder as parent
    /// so that positions nest.
    /// </summary>
    private static void AddChildren(Cyravex.Plugin.Catalog catalog, CatalogItem catalogItem)
    {
        var children = catalog.GetItems().ToList();
        for (var i = 0; i < children.Count; i++)
        {
            var child = children[i];
            catalogItem.Children.Add(Create(child, catalogItem, i));
        }
    }

    public static ICatalogItem Create(Cyravex.Plugin.Catalog catalog, ICatalogItem parent, int index)
    {
        // The first matching case wins, so the order of cases decides the result for any object
        // that matches more than one pattern.
        switch (catalog)
        {
            case CatalogConfiguratorItem catalogConfiguratorItem:
                return Create(catalogConfiguratorItem, parent, index);
            case CatalogConfigurator catalogConfigurator:
                return Create(catalogConfigurator, parent, index);
            case CatalogGrouping catalogGrouping:
                return Create(catalogGrouping, parent, index);
            case CatalogArticle catalogArticle:
                return Create(catalogArticle, parent, index);
            case CatalogFolder catalogFolder:
                return Create(catalogFolder, parent, index);
            // An unrecognised node becomes a folder with a random Guid id and no text; the item
            // itself receives a null parent even though its position is computed from the given
            // parent.
            default:
                var id = Guid.NewGuid();
                var position = GetPosition(parent, index);
                var result = new CatalogItem(id.ToString(), null, null, "Folder", null, true) {Position = position};
                AddChildren(catalog, result);
                return result;
        }
    }

    private static ICatalogItem Create(CatalogConfigurator catalog, ICatalogItem parent, int index)
    {
        return new PluginCatalogConfigurator(catalog, parent, GetPosition(parent, index));
    }

    private static ICatalogItem Create(CatalogConfiguratorItem catalog, ICatalogItem parent, int index)
    {
        return new PluginCatalogConfiguratorItem(catalog, parent, GetPosition(parent, index));
    }

    private static ICatalogItem Create(CatalogGrouping catalog, ICatalogItem parent, int index)
    {
        return new PluginCatalogGrouping(catalog, parent, GetPosition(parent, index));
    }

    private static ICatalogItem Create(CatalogFolder catalog, ICatalogItem parent, int index)
    {
        // A folder uses its Id both as identifier and as display text.
        var result = new CatalogItem(catalog.Id, catalog.Id, null, "Folder", parent, true)
            {Position = GetPosition(parent, index)};
        AddChildren(catalog, result);
        return result;
    }

    private static ICatalogItem Create(CatalogArticle catalog, ICatalogItem parent, int index)
    {
        return new PluginCatalogArticle(catalog, parent, GetPosition(parent, index), catalog.IsEnabled);
    }

    /// <summary>
    /// Root items (null parent) get "0"; otherwise the index is appended, e.g. parent "0.2" and
    /// index 1 give "0.2.1".
    /// </summary>
    private static string GetPosition(ICatalogItem parent, int index)
    {
        if (parent is not null)
        {
            return $"{parent.Position}.{index}";
        }

        return "0";
    }
}
