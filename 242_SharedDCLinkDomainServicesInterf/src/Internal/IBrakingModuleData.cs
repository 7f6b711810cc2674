/*
 * Declares braking module lookups: DC link capacitance by id, which may be null, and arrangement
 * data for a module and resistor.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Siemens.Sizer.Significance;

namespace Shared.DCLink.DomainServices.Interfaces.Internal;

public interface IBrakingModuleData
{
    SZDouble? GetDcLinkCapacitance(string id);

    BrakingModuleDataForArrangement GetBrakingModuleDataForArrangement(string moduleId, string resistorId);
}
