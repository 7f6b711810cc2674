/*
 * Contracts for a max curve over speed points, a max T1 value per speed, and the max current at a
 * speed for a given torque loss.
 */
namespace Shared.Motor.DomainServices.ThermalModel.MaxCurveCalculation;

public interface IMaxCurveCalculator
{
    List<double> CalculateMaxCurve(IReadOnlyList<double> speedPoints);
}

public interface IMaxT1Calculator
{
    double CalculateMaxT1(double speed);
}

public interface IMaxCurrentAtSpeedPointCalculator
{
    double CalculateMaxCurrentAtSpeedPoint(double speed, double torqueLoss);
}
