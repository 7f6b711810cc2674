using Cyravex.Plugin;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Service which provides the icons.
    /// </summary>
    public class PluginModuleIconService : IPluginModuleIconService, IPluginModuleIconProvider
    {
        /// <summary>
        /// Icons are kept in registration order and never removed; registering the same icon twice
        /// adds it twice.
        /// </summary>
        private readonly List<PluginModuleIcon> _pluginModuleIcons = new List<PluginModuleIcon>();

        /// <summary>
        /// Records a new icon to be displayed.
        /// </summary>
        public void RegisterIcon(PluginModuleIcon icon)
        {
            _pluginModuleIcons.Add(icon);
        }

        /// <summary>
        /// Gets all matching icons.
        /// </summary> 
        public IEnumerable<PluginModuleIcon> GetIcons(IReadOnlyArticle module)
        {
            // Filtering is deferred, so visibility is checked each time the result is enumerated,
            // not when GetIcons is called.
            return _pluginModuleIcons.Where(x => x.IsVisible(module)); 
        }
    }
}
