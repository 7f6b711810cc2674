/*
 * Device module not attached by device type; its device details are null unless overridden.
 */
using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public abstract class CustomDevicePropertiesModule : PluginDeviceModule
    {
        public virtual IDeviceDetails GetDeviceDetails(IReadOnlyDevice device) => default;
    }
}
