using Desktop.Common.Infrastructure.Commons.SerializationHelper;

using Cyravex.Plugin;

using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_09VersionObjects
{
  internal static class GearPropertySetter
  {
    /// <summary>
    /// Mechanical system definitions are no longer persisted. Only the name is
    /// persisted. This methods loads the needed definition by its name from the
    /// mechanical systems loader.
    /// </summary>
    internal static MechanicalSystemDefinition GetMechanicalSystemDefinition(IReadOnlyDevice readOnlyDevice, IMechanicalSystemsLoader mechanicalSystemsLoader)
    {
      var definitionName = SerializationHelperCommons.RestoreString(readOnlyDevice, "MechSysDefinitionName");
      MechanicalSystemDefinition definition = null;
      // When no definition name is stored, the loader is never called and null is returned.
      // Callers must handle a missing definition.
      if (definitionName != null)
      {
        definition = mechanicalSystemsLoader.GetMechanicalSystemDefinition(readOnlyDevice.DeviceType.DeviceTypeId, definitionName);
      }
      return definition;
    }
  }
}
