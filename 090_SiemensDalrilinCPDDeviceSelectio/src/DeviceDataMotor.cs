/*
 * Gives the inrush current ratio for a motor from its power and efficiency class. The ratios sit
 * in a fixed table, one row per power range and class. GetInrushCurrentRatio first looks for a row
 * whose range holds the power. If none does, it takes the next higher range of the same class. If
 * that also fails, it returns 0.
 */
using System.Collections.Generic;
using Cyravex.Plugin.Product.ElectricalSettings;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class DeviceDataMotor
    {
        public static readonly double DefaultStartingCurrentRatio = 9;

        /// <summary>
        /// The rows for each class are listed in rising PowerLower order, and the fallback search
        /// depends on that order. The ranges leave gaps, such as 371 to 549, which only the
        /// fallback covers.
        /// </summary>
        public static readonly IReadOnlyList<InrushCurrentRatioDescr> InrushCurrentRatioDescrs = new List<InrushCurrentRatioDescr>
        {
            new InrushCurrentRatioDescr(40, 370, MotorEfficiencyClass.Ie1, 1.4),
            new InrushCurrentRatioDescr(550, 5500, MotorEfficiencyClass.Ie1, 1.5),
            new InrushCurrentRatioDescr(7500, 15000, MotorEfficiencyClass.Ie1, 1.6),
            new InrushCurrentRatioDescr(18500, 90000, MotorEfficiencyClass.Ie1, 1.6),
            new InrushCurrentRatioDescr(110000, 1000000, MotorEfficiencyClass.Ie1, 1.7),
            new InrushCurrentRatioDescr(40, 370, MotorEfficiencyClass.Ie2, 1.4),
            new InrushCurrentRatioDescr(550, 5500, MotorEfficiencyClass.Ie2, 1.5),
            new InrushCurrentRatioDescr(7500, 15000, MotorEfficiencyClass.Ie2, 1.6),
            new InrushCurrentRatioDescr(18500, 90000, MotorEfficiencyClass.Ie2, 1.6),
            new InrushCurrentRatioDescr(110000, 1000000, MotorEfficiencyClass.Ie2, 1.7),
            new InrushCurrentRatioDescr(40, 370, MotorEfficiencyClass.Ie3, 1.5),
            new InrushCurrentRatioDescr(550, 5500, MotorEfficiencyClass.Ie3, 1.6),
            new InrushCurrentRatioDescr(7500, 15000, MotorEfficiencyClass.Ie3, 1.7),
            new InrushCurrentRatioDescr(18500, 90000, MotorEfficiencyClass.Ie3, 1.8),
            new InrushCurrentRatioDescr(110000, 1000000, MotorEfficiencyClass.Ie3, 1.9),
            new InrushCurrentRatioDescr(40, 370, MotorEfficiencyClass.Ie4, 1.6),
            new InrushCurrentRatioDescr(550, 5500, MotorEfficiencyClass.Ie4, 1.7),
            new InrushCurrentRatioDescr(7500, 15000, MotorEfficiencyClass.Ie4, 1.8),
            new InrushCurrentRatioDescr(18500, 90000, MotorEfficiencyClass.Ie4, 1.8),
            new InrushCurrentRatioDescr(110000, 1000000, MotorEfficiencyClass.Ie4, 1.9)
        };

        /// <summary>
        /// One row of the table: an inclusive power range, the efficiency class and the ratio for
        /// that range.
        /// </summary>
        public class InrushCurrentRatioDescr
        {
            public int PowerLower { get; set; }

            public int PowerUpper { get; set; }

            public MotorEfficiencyClass Efficiency { get; set; }

            public double InrushCurrentRatio { get; set; }

            public InrushCurrentRatioDescr(int powerLower, int powerUpper, MotorEfficiencyClass efficiency, double inrushCurrentRatio)
            {
                PowerLower = powerLower;
                PowerUpper = powerUpper;
                Efficiency = efficiency;
                InrushCurrentRatio = inrushCurrentRatio;
            }
        }

        /// <summary>
        /// The first loop finds an exact inclusive match. For example, 4000 with Ie3 falls in 550
        /// to 5500 and gives 1.6.
        /// </summary>
        public static double GetInrushCurrentRatio(int power, MotorEfficiencyClass efficiency)
        {
            foreach (var inrushCurrentRatioDescr in InrushCurrentRatioDescrs)
            {
                if (inrushCurrentRatioDescr.Efficiency == efficiency &&
                    inrushCurrentRatioDescr.PowerLower <= power && power <= inrushCurrentRatioDescr.PowerUpper)
                {
                    return inrushCurrentRatioDescr.InrushCurrentRatio;
                }
            }

            // This loop handles power below the first range or inside a gap. It takes the first
            // row of the same class that starts above the power. For example, 400 with Ie1 skips
            // the gap and gives the 550 to 5500 ratio, 1.5; 10 with Ie4 gives 1.6.
            foreach (var inrushCurrentRatioDescr in InrushCurrentRatioDescrs)
            {
                if (inrushCurrentRatioDescr.Efficiency == efficiency && inrushCurrentRatioDescr.PowerLower > power)
                {
                    return inrushCurrentRatioDescr.InrushCurrentRatio;
                }
            }

            // Reached when the power is above 1000000 or the class has no rows, so callers see 0
            // and not a ratio.
            return 0;
        }

        /// <summary>
        /// Static member that always returns the fixed label text, whatever the motor.
        /// </summary>
        public static string ToString()
        {
            return "Motor: ";
        }
    }
}
