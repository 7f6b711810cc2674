/*
 * Declares a factory for IOpDataAvailabilityChecker instances, with Create for general axes and
 * Create4Linear for linear ones.
 */
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

namespace Shared.Motor.Infrastructure.Interfaces.Factories;

public interface IOpDataAvailabilityCheckerFactory
{
    IOpDataAvailabilityChecker Create(string axisId);
    IOpDataAvailabilityChecker Create4Linear(string axisId);
}
