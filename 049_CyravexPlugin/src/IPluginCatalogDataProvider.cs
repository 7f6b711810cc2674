namespace Cyravex.Plugin;

/// <summary>
/// Provides an interface for providing plugin catalog data.
/// </summary>
public interface IPluginCatalogDataProvider
{
    /// <summary>
    /// Gets the entries of plugin catalog.
    /// </summary>
    IEnumerable<PluginCatalogEntry> GetCatalogEntries();
}
