/*
 * Scales a cold strand resistance linearly with winding temperature from a 20 degree reference:
 * 1.0 at 120 becomes 1.0 × (1 + 0.004 × 100) = 1.4.
 */
namespace Shared.Motor.DomainServices.ThermalModel.Common
{
    public static class StrandResistanceCalculator
    {
        public const double AlphaCu = 0.004;
        public static double CalculateStrandResistanceWarm(double resistanceCold, double windingTemperature)
        {
            return resistanceCold * (1 + AlphaCu * (windingTemperature - 20));
        }
    }
}
