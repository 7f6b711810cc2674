/*
 * Exposes a plugin catalog entry's Parent, and a catalog entry's readable and writable Position,
 * as methods.
 */
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public static class PluginCatalogEntryExtensions
{
    public static CatalogEntry? GetParent(this PluginCatalogEntry entry)
    {
        return entry.Parent;
    }

    public static int GetRawPosition(this CatalogEntry entry)
    {
        return entry.Position;
    }

    public static void SetRawPosition(this CatalogEntry entry, int position)
    {
        entry.Position = position;
    }
}
