using JetBrains.Annotations;
using System.Collections.Generic;

namespace Cyravex.Plugin
{
    /// <summary>
    /// A <see cref="PluginModule"/> that is not attached to a specific UI element.
    /// </summary>
    [PublicAPI]
    public abstract class GeneralPluginModule : PluginModule
    {
        /// <summary>
        /// A list of <see cref="PluginSubModule"/>s displayed as tabs in the UI. The first one will be shown by default.
        /// </summary>
        public abstract IEnumerable<PluginSubModule> SubModules { get; }

        /// <summary>
        /// Holds the sub module to show first. It stays null until SetOnShowPreferredModule is
        /// given a PluginSubModule.
        /// </summary>
        private PluginSubModule _preferredSubModule;

        /// <summary>
        /// Defines when and if this <see cref="GeneralPluginModule"/> can be used/shown. The general rule is not to enable this feature as long
        /// as it's not really required. In doubt it should be used as a <see cref="CustomGroupPropertiesModule"/>
        /// or <see cref="CustomDevicePropertiesModule"/> instead.
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        public abstract bool IsVisible(IReadOnlyGraph graph);

        /// <summary>
        /// Gets the <see cref="PluginSubModule"/> that was set to be shown preferably.
        /// </summary>
        /// <returns></returns>
        public virtual PluginSubModule GetPreferredPluginModule() => _preferredSubModule;

        /// <summary>
        /// Only a PluginSubModule is stored. Any other PluginModule, or null, clears the
        /// preference, so GetPreferredPluginModule then returns null.
        /// </summary>
        public virtual void SetOnShowPreferredModule(PluginModule module)
        {
            _preferredSubModule = module as PluginSubModule;
        }
    }
}
