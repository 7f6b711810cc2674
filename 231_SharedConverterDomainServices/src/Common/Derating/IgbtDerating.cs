/*
 * Derives an IGBT derating factor from a motor current course sampled at a fixed DeltaT.
 * GetIgbtFactor scans the samples and cuts the course into IgbtSegment pieces wherever the current
 * changes after more than one DeltaT has built up. It also sums all step times as the cycle
 * duration. GetIGBTFactor counts the segments whose DeltaI exceeds each of five thresholds, turns
 * each count into a duration ratio and reads one load-cycle curve per threshold. The smallest of
 * the five factors is returned, and 1 means no derating.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.DomainServices.Common.Derating
{
    /// <summary>
    /// Provides methods to derate IGBTs
    /// </summary>
    public static class IgbtDerating
    {
        /// <summary>
        /// Each threshold is checked on its own, so a segment whose DeltaI exceeds _ratio60 is also
        /// counted for all four lower thresholds.
        /// </summary>
        private const double _ratio15 = 0.75;
        private const double _ratio20 = 1.5;
        private const double _ratio30 = 2.25;
        private const double _ratio45 = 3.75;
        private const double _ratio60 = 5.25;

        /// <summary>
        /// Get the IGBT derating factor
        /// </summary>
        /// <param name="igbtDeratingCurves">The IGBT derating curves</param>
        /// <param name="motorCurrents">The currents from motor dimensioning</param>
        /// <returns>The factor for the IGBT</returns>
        public static double GetIgbtFactor(IgbtDeratingCurves igbtDeratingCurves, MotorCurrentsForConverterDimensioning motorCurrents)
        {
            // Null inputs give 1, the neutral factor; GetDeratingFactors only calls this method
            // when CurrentValues is non-null.
            if (igbtDeratingCurves == null || motorCurrents == null)
            {
                return 1;
            }

            List<IgbtSegment> igbtSegments = new();
            // FirstOrDefault gives 0 on an empty course; the loop body then never runs, no
            // segments exist and the result is 1.
            double segmentStart = motorCurrents.CurrentCourse.CurrentValues.FirstOrDefault();
            // firstDerivative holds the latest current sample, lastDerivative the time accumulated
            // since the last cut, and duty the total time of all steps.
            double firstDerivative = 0;
            double lastDerivative = 0;
            double duty = 0;
            for (int i = 0; i < motorCurrents.CurrentCourse.CurrentValues.Count; i++)
            {
                if (i > 0)
                {
                    // A cut needs both a changed sample, compared to 3 significant digits, and
                    // more than one DeltaT accumulated; IsGreater is strict, so with DeltaT 0.5
                    // the earliest cut comes at an accumulated 1.0.
                    var deltaCheck = Siemens.Sizer.Significance.Compare.Double.IsGreater(lastDerivative, motorCurrents.CurrentCourse.DeltaT.GetValueOrDefault());
                    if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(motorCurrents.CurrentCourse.CurrentValues[i], motorCurrents.CurrentCourse.CurrentValues[i - 1], (byte)3) && deltaCheck)
                    {
                        // Example: samples 10, 10, 10, 20 with DeltaT 0.5 give one segment (10,
                        // 10, 1.0) at i = 3, after which the timer restarts and the next segment
                        // starts at 10. Time after the final cut is counted in duty but not
                        // emitted as a segment.
                        IgbtSegment igbtSegment = new(firstDerivative, segmentStart, lastDerivative);
                        igbtSegments.Add(igbtSegment);
                        lastDerivative = 0;
                        segmentStart = firstDerivative;
                    }

                    firstDerivative = motorCurrents.CurrentCourse.CurrentValues[i];
                    lastDerivative += motorCurrents.CurrentCourse.DeltaT.Value;
                    duty += motorCurrents.CurrentCourse.DeltaT.Value;
                }
            }

            return GetIGBTFactor(igbtDeratingCurves, igbtSegments, 300, duty);
        }

        private static double GetIGBTFactor(IgbtDeratingCurves igbtDeratingCurves, List<IgbtSegment> igbtSegments, double thermalTimeConstant, double cycleTime)
        {
            double factor4Igbt15 = 1;
            double factor4Igbt20 = 1;
            double factor4Igbt30 = 1;
            double factor4Igbt45 = 1;
            double factor4Igbt60 = 1;

            int counter15 = 0;
            int counter20 = 0;
            int counter30 = 0;
            int counter45 = 0;
            int counter60 = 0;

            foreach (var igbtSegment in igbtSegments)
            {
                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(igbtSegment.DeltaI, _ratio60))
                {
                    counter60++;
                }

                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(igbtSegment.DeltaI, _ratio45))
                {
                    counter45++;
                }

                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(igbtSegment.DeltaI, _ratio30))
                {
                    counter30++;
                }

                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(igbtSegment.DeltaI, _ratio20))
                {
                    counter20++;
                }

                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(igbtSegment.DeltaI, _ratio15))
                {
                    counter15++;
                }
            }

            // Each ratio is cycle time per counted segment over the thermal time constant, capped
            // at 1: duty 150 with one segment gives 150 / 1 / 300 = 0.5, two segments give 0.25,
            // and duty 600 with one segment caps at 1. A ratio with a zero count is never looked
            // up, because each lookup below is guarded.
            var roundedCycleTimeDivider = Math.Min(cycleTime / counter15 / thermalTimeConstant, 1.0);
            var roundedCycleTimeDivider2 = Math.Min(cycleTime / counter20 / thermalTimeConstant, 1.0);
            var roundedCycleTimeDivider3 = Math.Min(cycleTime / counter30 / thermalTimeConstant, 1.0);
            var roundedCycleTimeDivider4 = Math.Min(cycleTime / counter45 / thermalTimeConstant, 1.0);
            var roundedCycleTimeDivider5 = Math.Min(cycleTime / counter60 / thermalTimeConstant, 1.0);

            // The ratio serves as both the exact and the rounded x for the curve lookup;
            // thresholds with no segments keep factor 1.
            if (counter15 > 0)
            {
                var curve = new Curve2D(igbtDeratingCurves.LoadCycleDurationFactor15);
                curve.TryGetYFromX(roundedCycleTimeDivider, roundedCycleTimeDivider, out factor4Igbt15);
            }

            if (counter20 > 0)
            {
                var curve = new Curve2D(igbtDeratingCurves.LoadCycleDurationFactor20);
                curve.TryGetYFromX(roundedCycleTimeDivider2, roundedCycleTimeDivider2, out factor4Igbt20);
            }

            if (counter30 > 0)
            {
                var curve = new Curve2D(igbtDeratingCurves.LoadCycleDurationFactor30);
                curve.TryGetYFromX(roundedCycleTimeDivider3, roundedCycleTimeDivider3, out factor4Igbt30);
            }

            if (counter45 > 0)
            {
                var curve = new Curve2D(igbtDeratingCurves.LoadCycleDurationFactor45);
                curve.TryGetYFromX(roundedCycleTimeDivider4, roundedCycleTimeDivider4, out factor4Igbt45);
            }

            if (counter60 > 0)
            {
                var curve = new Curve2D(igbtDeratingCurves.LoadCycleDurationFactor60);
                curve.TryGetYFromX(roundedCycleTimeDivider5, roundedCycleTimeDivider5, out factor4Igbt60);
            }

            // Taking the minimum applies the strongest reduction among the thresholds that were
            // reached.
            return Math.Min(Math.Min(Math.Min(Math.Min(factor4Igbt15, factor4Igbt20), factor4Igbt30), factor4Igbt45), factor4Igbt60);
        }
    }
}
