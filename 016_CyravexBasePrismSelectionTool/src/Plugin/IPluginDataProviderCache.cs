using System.Collections.Generic;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Cached plugin catalog and device type data.
    /// </summary>
    public interface IPluginDataProviderCache
    {
        /// <summary>
        /// Returns a list of plugin catalog entries loaded by the cache.
        /// </summary>
        List<PluginCatalogEntry> GetPluginCatalogEntries();

        /// <summary>
        /// Returns a list of plugin device types loaded by the cache
        /// </summary>
        IEnumerable<CloudPluginDeviceType> GetPluginDeviceTypes();
    }
}
