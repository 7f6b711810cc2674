using System;
using Cyravex.Business.SelectionTool;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Base for device types contributed by plugins; the host identifies each type by the
    /// plugin-chosen Guid rather than by name.
    /// </summary>
    public abstract class BasePluginDeviceType : DeviceType
    {
        /// <summary>
        /// Must stay stable across runs, because InternalId is derived from it.
        /// </summary>
        protected abstract Guid PluginDeviceTypeId { get; }

        /// <summary>
        /// Uses Guid.ToString() with the default "D" format, for example
        /// "bdeb6613-2e5d-49ef-94fa-0c55bd7cb776", lowercase with hyphens.
        /// </summary>
        internal override string InternalId
            => PluginDeviceTypeId.ToString();

        /// <summary>
        ///   returns the name of the device.
        ///   if it return empty string the name of the device type will be used as device name
        /// </summary>
        public virtual string GetDeviceName()
            => string.Empty;

        /// <summary>
        ///   Gets the strategy used for module selection.
        /// </summary>
        public virtual IModuleSelectionStrategy SelectionStrategy
            => ModuleSelectionStrategies.Default;

        /// <summary>
        ///   Determines the permissions for the instances of this type in the project tree.
        /// </summary>
        /// <returns>Project tree specific permissions</returns>
        public virtual IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
            => new DefaultDevicePermission();
    }
}
