/*
 * Declares a factory that builds control-unit motor data from one axis id.
 */
using Shared.CE.DomainServices.Interfaces;

namespace Shared.CE.Infrastructure.Factories.Interfaces;

public interface IMotorDataForControlUnitFactory
{
    IMotorDataForControlUnit Create(string axisId);
}
