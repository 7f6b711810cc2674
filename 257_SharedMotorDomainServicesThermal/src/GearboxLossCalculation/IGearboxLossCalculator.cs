/*
 * Gives gearbox input- and output-side losses for a speed and torque, plus the gearbox ratio.
 */
namespace Shared.Motor.DomainServices.ThermalModel.GearboxLossCalculation;

public interface IGearboxLossCalculator
{
    (double lossInput, double lossOutput) CalculateGearboxLoss(double speed, double torque);
    double GearboxRatio { get; }
}
