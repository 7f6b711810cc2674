/*
 * Caches draw-object sequences per thread, keyed by the hash of the XAML text XOR the combined
 * hashes of the customize properties. A later render of the same content with the same settings
 * can then reuse them. AddToCache and GetFromCache derive the key the same way, and ClearCache
 * empties only the calling thread's dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Base.Windows.SelectionTool.Controls.Xaml.Shapes;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml;

public static class XamlRendererCache
{
    /// <summary>
    /// ThreadStatic gives each thread its own field, which starts as null on every thread, so
    /// GetCache creates the dictionary lazily.
    /// </summary>
    [System.ThreadStatic]
    private static Dictionary<int, IEnumerable<IDrawObject>> _xamlCache;

    private static Dictionary<int, IEnumerable<IDrawObject>> GetCache()
    {
        return _xamlCache ?? (_xamlCache = new Dictionary<int, IEnumerable<IDrawObject>>());
    }

    internal static void AddToCache(IEnumerable<IDrawObject> drawActions, XElement xamlContent,
        IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
    {
        var xamlContentCustomizePropertiesHash = 0;
        if (xamlContentCustomizeProperties != null)
        {
            // XOR makes the result independent of property order, but two equal properties cancel
            // each other out. For example, hashes h and h give 0, the same as passing null.
            xamlContentCustomizePropertiesHash = xamlContentCustomizeProperties.Aggregate(0,
                (current, xamlRendererCustomizeProperty) => current ^ xamlRendererCustomizeProperty.GetHashCode());
        }

        // xamlContent must not be null. The key covers the element's full serialized text,
        // including its attributes and children.
        var key = xamlContent.ToString().GetHashCode() ^ xamlContentCustomizePropertiesHash;

        // Dictionary.Add throws an ArgumentException when the key already exists, so storing the
        // same content and properties twice without clearing fails here.
        GetCache().Add(key, drawActions);
    }

    public static void ClearCache()
    {
        GetCache().Clear();
    }

    internal static IEnumerable<IDrawObject> GetFromCache(XElement xamlContent,
        IEnumerable<XamlRendererCustomizeProperty> xamlContentCustomizeProperties)
    {
        var xamlContentCustomizePropertiesHash = 0;
        if (xamlContentCustomizeProperties != null)
        {
            xamlContentCustomizePropertiesHash = xamlContentCustomizeProperties.Aggregate(0,
                (current, xamlRendererCustomizeProperty) => current ^ xamlRendererCustomizeProperty.GetHashCode());
        }

        var key = xamlContent.ToString().GetHashCode() ^ xamlContentCustomizePropertiesHash;

        // A miss returns null rather than an empty sequence.
        return GetCache().ContainsKey(key) ? GetCache()[key] : null;
    }
}
