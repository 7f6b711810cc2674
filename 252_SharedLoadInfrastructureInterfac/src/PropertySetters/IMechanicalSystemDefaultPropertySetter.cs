/*
 * Fills in default stored properties for a device, identified by id, from a
 * MechanicalSystemDefinition.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.Infrastructure.Interfaces.PropertySetters;

public interface IMechanicalSystemDefaultPropertySetter
{
    void SetDefaultProperties(string deviceId, MechanicalSystemDefinition definition);
}
