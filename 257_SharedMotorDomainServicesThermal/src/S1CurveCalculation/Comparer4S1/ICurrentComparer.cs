/*
 * Compares a current with a maximum: above it, below it by a margin, or as a ratio.
 */
namespace Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.Comparer4S1;

public interface ICurrentComparer
{
    bool IsCurrentHigherThanMax(double current);
    bool IsCurrentLowerThanMaxWithDiff(double current);
    double GetCurrentRatioToMax(double current);
}
