/*
 * Turns a popup's catalog definition into an ICatalog. The definition's root goes through
 * PluginCatalogFactory, and the resulting item becomes the root of a private wrapper. The wrapper
 * answers child queries by asking each item for its own children.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;

internal static class CatalogPopupDefinitionExtensions
{
    public static ICatalog Transform(this CatalogPopupDefinition definition)
    {
        return new CatalogWrapper(PluginCatalogFactory.Create(definition.Root, null, 0));
    }

    private sealed class CatalogWrapper : ICatalog
    {
        public ICatalogItem Root { get; }

        public CatalogWrapper(ICatalogItem root)
        {
            Root = root;
        }

        public IEnumerable<ICatalogItem> GetAllItems(Predicate<ICatalogItem> predicate)
        {
            yield break;
        }

        public IEnumerable<ICatalogItem> GetChildren(ISolutionGraph solutionGraph, Device device, Slot slot, ICatalogItem item)
        {
            // A null item gives an empty sequence instead of an exception. The graph, device and
            // slot arguments play no part in the answer.
            if (item == null)
            {
                return Enumerable.Empty<ICatalogItem>();
            }
            return item.GetChildren();
        }

        public ICatalog GetSubCatalog(string newRootId)
        {
            return null;
        }
    }
}
