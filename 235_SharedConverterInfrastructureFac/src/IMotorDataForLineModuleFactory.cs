/*
 * Factory contract that returns combi line module motor data for one axis, given its id.
 */
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorDataForLineModuleFactory
{

    IMotorDataForLineModuleCombi GetMotorDataForLineModuleCombi(string axisId);
}
