using System;
using System.Resources;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC
{
    /// <summary>
    /// Device type for IEC electrical loads; its string Id is the key that
    /// IsElectricalLoadIecDeviceType compares against.
    /// </summary>
    public class ElectricalLoadIecDeviceType : ElectricalLoadDeviceTypeBase
    {
        /// <summary>
        /// Gets the plugin device type identifier.
        /// </summary>
        /// <value>The plugin device type identifier.</value>
        protected override Guid PluginDeviceTypeId => new Guid(Id);

        public static string Id
        {
            get { return "94714F83-B35C-4B3C-98F7-A71FAD434697"; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricalLoadIecDeviceType"/> class.
        /// </summary>
        /// <param name="propertiesModule">The (devices') properties-module.</param>
        /// <param name="configureModule">The configuration-module.</param>
        public ElectricalLoadIecDeviceType(ElectricalLoadDevicePropertiesModuleBase propertiesModule,ElectricalLoadIecConfigureModuleBase configureModule) : base(propertiesModule, configureModule, "Load", "Cpd_ElectricalLoad")
        {
        }

        public override string GetDeviceName()
        {
            return "CPD_ElectricalLoad_IEC";
        }

        /// <summary>
        /// Check if device is of type electrical load IEC.
        /// </summary>
        /// <param name="device">The <see cref="IReadOnlyDevice"/>.</param>
        /// <returns><value>True or False</value></returns>
        public static bool IsElectricalLoadIecDeviceType(IReadOnlyDevice device)
        {
            if (device == null)
            {
                return false;
            }

            // The comparison ignores case, so upper-case and lower-case forms of the Guid string
            // both match.
            return device.DeviceType.DeviceTypeId.Equals(Id, StringComparison.InvariantCultureIgnoreCase);
        }

    }
}
