/*
 * Side-bar module whose view model is built from the read-only graph.
 */
using JetBrains.Annotations;
using System.ComponentModel;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public abstract class SideBarPluginModule : PluginModule
    {
        public abstract INotifyPropertyChanged OnShow(IReadOnlyGraph graph);
    }
}
