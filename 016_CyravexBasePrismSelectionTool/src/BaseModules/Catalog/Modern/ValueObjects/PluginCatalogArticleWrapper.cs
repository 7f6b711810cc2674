/*
 * Presents a bare article number as a plugin catalog article with no catalog entry and a selection
 * handler that does nothing.
 */
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;

internal class PluginCatalogArticleWrapper : PluginCatalogArticle
{
    public PluginCatalogArticleWrapper(string mlfb) : base((CatalogEntry) null, 9999, mlfb)
    {
    }

    public override void OnSelected(IReadOnlyGroup group)
    {
    }
}
