using Cyravex.Plugin;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces
{
    /// <summary>
    /// Defines an interface for getting plugin modules.
    /// </summary>
    public interface IPluginModuleGetter
    {
        /// <summary>
        /// Gets the plugin modules.
        /// </summary>
        /// <returns>An enumerable collection of plugin modules.</returns>
        IEnumerable<PluginModule> GetPluginModules();
    }
}
