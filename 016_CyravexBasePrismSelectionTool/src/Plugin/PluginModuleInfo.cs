using Cyravex.Plugin;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// ModuleInfo for PluginModules.
    /// </summary>
    public class PluginModuleInfo : ModuleInfo
    {
        /// <summary>
        /// The instance of the Plugin Module.
        /// </summary>
        public PluginModule Instance { get; set; }
    }
}
