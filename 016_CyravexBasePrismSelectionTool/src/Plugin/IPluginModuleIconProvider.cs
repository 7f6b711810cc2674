using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Plugin source of module icons; null signals that the module belongs to another provider.
    /// </summary>
    public interface IPluginModuleIconProvider
    {
        /// <summary>
        /// Get the integration icons for a module.
        /// This must return null if the given module is not this <see cref="IPluginModuleIconProvider"/> implementation.
        /// </summary>
        IEnumerable<PluginModuleIcon> GetIcons(IReadOnlyArticle module);
    }
}
