/*
 * Group module that may supply group details (null by default) and shows the group's devices
 * unless overridden.
 */
using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public abstract class CustomGroupPropertiesModule : PluginGroupModule
    {
        public virtual IGroupDetails GetGroupDetails(IReadOnlyExtensibleGroup group) => null;

        public virtual bool ShowDevices { get; } = true;
    }
}
