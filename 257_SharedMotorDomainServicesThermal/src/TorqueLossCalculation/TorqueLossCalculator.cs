/*
 * Two torque loss contracts: one gives a loss for each speed point, and the other gives one loss
 * for a single speed and current.
 */
using Shared.Motor.DomainServices.ThermalModel.Common;

namespace Shared.Motor.DomainServices.ThermalModel.TorqueLossCalculation;

public interface ITorqueLossCalculatorSpeedDependent
{
    List<double> CalculateTorqueLoss(IReadOnlyList<double> speedPoints);
}

public interface ITorqueLossCalculatorLoadDependent
{
    double CalculateTorqueLoss(double speed, double current);
}
