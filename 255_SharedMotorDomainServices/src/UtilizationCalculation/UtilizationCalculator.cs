/*
 * Finds which operating segment uses the largest share of a limit curve's torque. For each
 * segment, the absolute speed is looked up on the curve, searching backwards, and the absolute
 * torque is divided by the curve torque there to give a percentage. A null or empty segment list,
 * a null curve, any failed lookup, or a non-positive curve torque all return Utilization(null, -1,
 * null).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.SortandReduceSegments;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.UtilizationCalculation;

internal class UtilizationCalculator
{
    public Utilization CalculateMaxUtilization(ICurve2DAccessor curve2DAccessor, IEnumerable<ISegment>? sortedSegments)
    {
        var nullReturn = new Utilization(null, -1, null);
        if (sortedSegments == null)
        {
            return nullReturn;
        }

        IList<ISegment> sortedSegmentsList = sortedSegments as IList<ISegment> ?? sortedSegments.ToList();

        if (sortedSegmentsList.Count == 0)
        {
            return nullReturn;
        }

        if (curve2DAccessor == null)
        {
            return nullReturn;
        }

        var maxUtilization = double.MinValue;
        var overloadSegmentIndex = -1;
        // The search begins at the last curve point, and each lookup's lastConsideredIndex becomes
        // the start for the next segment, so the segment order shapes where each search begins.
        var startIndex = curve2DAccessor.GetPointCount() - 1;
        ISegment? overloadSegment = null;
        for (var i = 0; i < sortedSegmentsList.Count; i++)
        {
            var (success, singleSegmentUtilization) = CalculateMaxUtilizationForSingleSegment(Math.Abs(sortedSegmentsList[i].RotationalSpeed),Math.Abs(sortedSegmentsList[i].Torque),
                curve2DAccessor, startIndex, out startIndex);

            if (!success)
            {
                return nullReturn;
            }

            // The strict comparison keeps the first segment among equal maxima. Starting from
            // double.MinValue means the first successful segment normally sets the lead.
            if (Compare.Double.IsGreater(singleSegmentUtilization!.Value, maxUtilization))
            {
                maxUtilization = singleSegmentUtilization.Value;
                overloadSegmentIndex = i;
                overloadSegment = sortedSegmentsList[i];
            }
        }

        return overloadSegmentIndex == -1 ? nullReturn : new Utilization(maxUtilization, overloadSegmentIndex, overloadSegment);
    }

    private (bool success, double? value) CalculateMaxUtilizationForSingleSegment(double speed, double torque,
        ICurve2DAccessor maxCurve2DAccessor, int startingIndex, out int lastConsideredIndex)
    {
        // The speed rounded to three significant digits is passed along with the exact speed for
        // the curve lookup.
        var significantSpeed = Significance.RoundToSigDigits( Math.Abs(speed),3).Item1;
        
        if (!maxCurve2DAccessor.TryGetYFromXReverse(Math.Abs(speed), significantSpeed, startingIndex, out lastConsideredIndex,out var maxTorque))
        {
            return (false, null);
        }

        if (0 >= maxTorque)
        {
            // To avoid Division By zero
            return (false, null);
        }

        // For example, a torque of 50 against a curve maximum of 200 gives 50 / 200 * 100 = 25.
        var slope = Math.Abs(torque)/ maxTorque * 100;
        return (true, slope);
    }
}
