/*
 * Per-device module contract: a visibility test, and a show call that returns the view model for
 * that device.
 */
using JetBrains.Annotations;
using System.ComponentModel;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public abstract class PluginDeviceModule : PluginModule
    {
        public abstract bool IsVisible(IReadOnlyDevice device);

        public abstract INotifyPropertyChanged OnShow(IReadOnlyDevice device);
    }
}
