using JetBrains.Annotations;
using System.ComponentModel;
using System.Globalization;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public abstract class PluginModule : ProgramModule
    {
        /// <summary>
        /// Gets the title of the module dependent on the current culture. This title will be visible to the user.
        /// </summary>
        public abstract string GetTitle(CultureInfo culture);

        /// <summary>
        /// Called with the view model that OnShow returned, together with the set of changes to the
        /// graph.
        /// </summary>
        public abstract void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes);
        public abstract void OnHide(INotifyPropertyChanged viewModel);
        public virtual object Icon { get; }
        public virtual PluginMicroFrontend MicroFrontend => null;
        /// <summary>
        /// A module with a micro frontend is identified by "RemoteName-ExposedModule", for example
        /// "remote-Widget". Any other module falls back to ModuleId, which is the full type name
        /// unless a category constructor set it.
        /// </summary>
        public string PluginModuleId => MicroFrontend != null ? MicroFrontend.RemoteName + "-" + MicroFrontend.ExposedModule : ModuleId;
    }
}
