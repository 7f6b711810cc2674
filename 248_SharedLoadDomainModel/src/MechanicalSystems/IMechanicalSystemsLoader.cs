/*
 * Contract for getting mechanical system definitions, either all of them as a list or one by
 * device type id and name.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainModel.MechanicalSystems;

public interface IMechanicalSystemsLoader
{
    IList<MechanicalSystemDefinition> GetMechanicalSystemDefinitions();
    MechanicalSystemDefinition GetMechanicalSystemDefinition(string deviceTypeId, string name);
}
