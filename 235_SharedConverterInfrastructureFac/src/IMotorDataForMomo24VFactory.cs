/*
 * Factory contract that builds a single 24 V motor module motor data object from a list of axis
 * ids.
 */
using System.Collections.Generic;
using Shared.Converter.DomainServices.Interfaces.MotorModule;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorDataForMomo24VFactory
{
    IMotorDataForMomo24V GetMotorDataForMomo24V(IReadOnlyList<string> axesIds);
}
