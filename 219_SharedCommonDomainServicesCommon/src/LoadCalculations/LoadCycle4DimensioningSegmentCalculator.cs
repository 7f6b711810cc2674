/*
 * Recomputes segment accelerations and derives RMS torque and mean absolute speed for a load cycle
 * split into equal-length segments of duration deltaT. Each method has one overload for
 * LoadCycle4DimensioningSegment and one for ILoadCycleSegment; the second reads work speed and
 * work load in place of speed and torque. The cycle is treated as periodic, so the last segment's
 * acceleration uses the first segment's speed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;

namespace Shared.Common.DomainServices.Commons.LoadCalculations
{
    public static class LoadCycle4DimensioningSegmentCalculator
    {
        #region Public methods

        /// <summary>
        /// Returns new segment objects and leaves the input untouched. Each acceleration is (next
        /// speed − this speed) / deltaT; for example, speeds 0, 10, 20 with deltaT 2 give 5, 5,
        /// −10. Null input or deltaT ≤ 0 returns the input itself, and an empty list returns an
        /// empty list.
        /// </summary>
        public static IReadOnlyList<LoadCycle4DimensioningSegment> RecalcAccelerations(IReadOnlyList<LoadCycle4DimensioningSegment> loadSegments, double deltaT)
        {
            if (loadSegments == null || deltaT <= 0)
            {
                return loadSegments;
            }

            var segments = new List<LoadCycle4DimensioningSegment>();
            for (var i = 0; i < loadSegments.Count; i++)
            {
                var loadSegment = loadSegments.ElementAt(i);

                var acceleration = 0.0;
                if (i == loadSegments.Count - 1)
                {
                    acceleration = (loadSegments.ElementAt(0).AverageSpeed - loadSegment.AverageSpeed) / deltaT;
                }
                else
                {
                    acceleration = (loadSegments.ElementAt(i + 1).AverageSpeed - loadSegment.AverageSpeed) / deltaT;
                }

                segments.Add(new LoadCycle4DimensioningSegment(loadSegment.AverageSpeed, loadSegment.EffectiveTorque, acceleration, loadSegment.IsTorqueOff));
            }

            return segments;
        }

        public static IReadOnlyList<ILoadCycleSegment> RecalcAccelerations(IReadOnlyList<ILoadCycleSegment> loadSegments, double deltaT)
        {
            // Written as !(deltaT > 0) so that a NaN deltaT also returns the input unchanged.
            if (loadSegments == null || !(deltaT > 0))
            {
                return loadSegments;
            }

            var segments = new List<ILoadCycleSegment>(loadSegments.Count);
            for (var i = 0; i < loadSegments.Count; i++)
            {
                var loadSegment = loadSegments[i];

                var acceleration = 0.0;
                if (i == loadSegments.Count - 1)
                {
                    acceleration = (loadSegments[0].AverageWorkSpeed - loadSegment.AverageWorkSpeed) / deltaT;
                }
                else
                {
                    acceleration = (loadSegments[i + 1].AverageWorkSpeed - loadSegment.AverageWorkSpeed) / deltaT;
                }

                // Results are LoadCycle4DimensioningSegment instances that carry work speed and
                // work load as speed and torque.
                segments.Add(new LoadCycle4DimensioningSegment(loadSegment.AverageWorkSpeed, loadSegment.EffectiveWorkLoad, acceleration, loadSegment.IsWorkLoadOff));
            }

            return segments;
        }

        /// <summary>
        /// With equal segment lengths the deltaT factors cancel: momentRms is sqrt(mean of torque²)
        /// and speedAvg is the mean of |speed|. For example, torques 3 and 4 give sqrt(12.5) ≈
        /// 3.54, and speeds −10 and 20 give 15. A deltaT of 0 returns both as 0. Segments must not
        /// be null here, and an empty list gives NaN.
        /// </summary>
        public static ValuesCalculatedFromLoadSegments CalculateValuesFromSegments(IReadOnlyList<LoadCycle4DimensioningSegment> segments, double deltaT)
        {
            double momentRms = 0.0, speedAvg = 0.0;
            double sumMoment = 0.0, sumSpeedAbs = 0.0;
            if (deltaT != 0.0)
            {
                foreach (LoadCycle4DimensioningSegment segment in segments)
                {
                    sumMoment += SZMath.Pow2(segment.EffectiveTorque) * deltaT;
                    sumSpeedAbs += Math.Abs(segment.AverageSpeed * deltaT);
                }
                momentRms = Math.Sqrt(1 / (deltaT * segments.Count) * sumMoment);
                speedAvg = 1 / (deltaT * segments.Count) * sumSpeedAbs;
            }
            return new ValuesCalculatedFromLoadSegments(momentRms, speedAvg);
        }

        public static ValuesCalculatedFromLoadSegments CalculateValuesFromSegments(IReadOnlyCollection<ILoadCycleSegment> segments, double deltaT)
        {
            double momentRms = 0.0, speedAvg = 0.0;
            double sumMoment = 0.0, sumSpeedAbs = 0.0;
            // Unlike the other overload, null segments also yield zeros.
            if (segments != null && deltaT != 0.0)
            {
                foreach (var segment in segments)
                {
                    sumMoment += SZMath.Pow2(segment.EffectiveWorkLoad) * deltaT;
                    sumSpeedAbs += Math.Abs(segment.AverageWorkSpeed * deltaT);
                }
                momentRms = Math.Sqrt(1 / (deltaT * segments.Count) * sumMoment);
                speedAvg = 1 / (deltaT * segments.Count) * sumSpeedAbs;
            }
            return new ValuesCalculatedFromLoadSegments(momentRms, speedAvg);
        }

        #endregion
    }
}
