/*
 * Uses the air gap from the dimension specs when one is given, or else the nominal value, and adds
 * the cover offset only when the cover type is nonzero and an offset is set.
 */
namespace Shared.Motor.DomainServices.MotorCalculationLinear
{
    public static class AirGapCalculator
    {
        public static double CalculateAirGap(double nominalAirGap, double? airGapFromDimSpecs, double? airGapOffsetCover, int? coverType)
        {
            double airGap = airGapFromDimSpecs ?? nominalAirGap;
            if (coverType is null or 0)
            {
                return airGap;
            }
            if (airGapOffsetCover is null)
            {
                return airGap;
            }
            return airGap + (double)airGapOffsetCover;
        }
    }
}
