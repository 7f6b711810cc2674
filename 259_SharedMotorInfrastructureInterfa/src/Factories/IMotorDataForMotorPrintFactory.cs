/*
 * Declares a per-axis factory returning the motor data needed for printing.
 */
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.Infrastructure.Interfaces.Factories;

public interface IMotorDataForMotorPrintFactory
{
    IMotorDataForMotorPrint GetMotorData(string axisId);
}
