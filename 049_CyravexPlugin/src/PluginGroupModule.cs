/*
 * Per-group module contract: a visibility test, and a show call that returns the view model for an
 * extensible group.
 */
using JetBrains.Annotations;
using System.ComponentModel;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public abstract class PluginGroupModule : PluginModule
    {
        public abstract bool IsVisible(IReadOnlyExtensibleGroup group);

        public abstract INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group);
    }
}
