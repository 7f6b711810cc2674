/*
 * Adds no members to the group-module contract it inherits.
 */
using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public abstract class AttachedPluginExtensibleGroupModule : PluginGroupModule
    {
    }
}
