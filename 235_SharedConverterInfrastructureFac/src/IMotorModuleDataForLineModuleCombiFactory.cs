/*
 * Factory contract that builds motor module data for a combi line module from the assigned axis
 * ids and a dictionary giving the combi slot type of each entry.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Internal;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorModuleDataForLineModuleCombiFactory
{
    IMotorModuleDataForLineModuleCombi GetMoMoDataForLineModuleCombi(IEnumerable<string> assignedAxes,
        Dictionary<string, CombiSlotType> combiAssignedAxesInformation);
}
