/*
 * Computes a gear ratio as the absolute target speed divided by the absolute maximum load speed.
 */
namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    public static class GearRatioCalculations
    {
        public static double CalcOptimalGearRatio(double targetSpeed, double maxSpeedFromLoad)
        {
            if (Siemens.Sizer.Significance.Compare.Double.IsEqual(maxSpeedFromLoad, 0)) return 0;
            // Example: targetSpeed -1500 and maxSpeedFromLoad 300 give 5; a zero maxSpeedFromLoad
            // returns 0 instead.
            var ratio = Math.Abs(targetSpeed) / Math.Abs(maxSpeedFromLoad);

            return ratio;
        }
    }
}
