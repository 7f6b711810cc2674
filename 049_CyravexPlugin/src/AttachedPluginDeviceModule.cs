using JetBrains.Annotations;
using System.Collections.Generic;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Creates a <see cref="PluginModule"/> that is placed on a new tab to an existing UI element.
    /// </summary>
    [PublicAPI]
    public abstract class AttachedPluginDeviceModule : PluginDeviceModule
    {
        /// <summary>
        /// Defines the <see cref="DeviceType"/>s this <see cref="PluginModule"/> is attached to. Combined with
        /// <see cref="DeviceTypesIsBlacklist"/>.
        /// </summary>
        public abstract IEnumerable<DeviceType> DeviceTypes { get; }

        /// <summary>
        /// Defines if <see cref="DeviceTypes"/> is a black- or whitelist. Default <code>false</code> (whitelist).
        /// </summary>
        public virtual bool DeviceTypesIsBlacklist { get; set; } = false;
    }
}
