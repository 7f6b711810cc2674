/*
 * Looks up a device's mechanical system definition by the definition name stored on the device,
 * passing the device's type id and that name to a supplied loader.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects
{
    internal static class GearPropertySetter
    {
        #region public methods

        internal static MechanicalSystemDefinition GetMechanicalSystemDefinition(IReadOnlyDevice readOnlyDevice, IMechanicalSystemsLoader mechanicalSystemsLoader)
        {
            string? def = readOnlyDevice.RestoreString("MechSysDefinitionName");
            MechanicalSystemDefinition? result = null;
            // When RestoreString yields null, the loader is never called and null is returned to
            // the caller.
            if (def is not null)
            {
                result = mechanicalSystemsLoader.GetMechanicalSystemDefinition(readOnlyDevice.DeviceType.DeviceTypeId, def);
            }

            return result!;
        }

        #endregion
    }
}
