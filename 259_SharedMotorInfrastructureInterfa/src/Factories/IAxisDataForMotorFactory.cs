/*
 * Declares a factory returning the motor-facing axis data for one axis id.
 */
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.Infrastructure.Interfaces.Factories;

public interface IAxisDataForMotorFactory
{
    IAxisDataForMotors GetAxisDataForMotor(string axisId);
}
