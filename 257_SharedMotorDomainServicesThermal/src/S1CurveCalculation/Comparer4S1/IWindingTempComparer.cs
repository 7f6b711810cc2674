/*
 * Compares a winding temperature with a bound supplied by the caller, testing whether it is above
 * or below.
 */
namespace Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.Comparer4S1;

public interface IWindingTempComparer
{
    bool IsWindingTempHigherThanMax(double windingTemp, double max);
    bool IsWindingTempLowerThan(double windingTemp, double max);
}
