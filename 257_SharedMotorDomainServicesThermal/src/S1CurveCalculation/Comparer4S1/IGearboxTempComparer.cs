/*
 * Tests a gearbox temperature against a limit: above it, above it beyond an allowed difference, or
 * below it.
 */
namespace Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.Comparer4S1;

public interface IGearboxTempComparer
{
    bool IsGearboxTempHigherThanLimitWithAllowedDiff(double gearboxTemp);

    bool IsGearboxTempHigherThanLimit(double gearboxTemp);

    bool IsGearboxTempLowerThanLimit(double gearboxTemp);
}
