/*
 * Attached device tab that may supply device details, which are null unless overridden.
 */
using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public abstract class AttachedDevicePropertiesModule : AttachedPluginDeviceModule
    {
        public virtual IDeviceDetails GetDeviceDetails(IReadOnlyDevice device) => null;
    }
}
