/*
 * Turns load points into torque and speed segments and reduces them to one segment per absolute
 * rotational speed, keeping the one with the largest absolute torque. The public overloads build
 * segments from load points and pass them to the generic methods. The ascending method sorts with
 * SortSegmentsByRevolutionAndTorque and then drops repeated speeds; the descending method reverses
 * that result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel.SortandReduceSegments;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.SortAndReduceSegments;

public static class PrepareSegmentsForChecks
{
    public static List<Segment> SortAndReduceSegmentsToMaxTorquePerRotationalSpeedAscending(
        IEnumerable<LoadPoint4MaxValues> load)
    {
        return SortAndReduceSegmentsToMaxTorquePerRotationalSpeedAscending<Segment>(BuildSegments(load));
    }


    private static List<Segment> BuildSegments(IEnumerable<ILoadPoint4MaxValues> load)
    {
        // An input that already is an IList of the interface type is used directly; any other
        // sequence is copied once so Count and the indexer can be used.
        IList<ILoadPoint4MaxValues> workList = load as IList<ILoadPoint4MaxValues> ?? load.ToList();

        var segments = new List<Segment>(workList.Count);
        for (int i = 0; i < workList.Count; i++)
        {
            segments.Add(new Segment
            {
                RotationalSpeed = workList[i].WorkSpeed,
                Torque = workList[i].WorkLoad
            });
        }

        return segments;
    }

    public static List<Segment> SortAndReduceSegmentsToMaxTorquePerRotationalSpeedDescending(
        IEnumerable<ILoadPoint4MaxValues> load)
    {
        return SortAndReduceSegmentsToMaxTorquePerRotationalSpeedDescending<Segment>(BuildSegments(load));
    }


    internal static List<TSegment> SortAndReduceSegmentsToMaxTorquePerRotationalSpeedAscending<TSegment>(
        List<TSegment> segments) where TSegment : ISegment
    {
        // A null list comes back as null, and an empty list comes back as the same instance.
        if (segments == null || 0 >= segments.Count)
        {
            return segments;
        }

        // Sorts the caller's list in place, so the caller sees the new order afterwards.
        segments.Sort(SortSegmentsByRevolutionAndTorque);

        // rms values for rotational speeds, the highest one is taken
        var retMaxRmsListAscending = new List<TSegment> {segments[0]};

        // After sorting, equal absolute speeds sit together with the largest absolute torque
        // first, so keeping only the first of each run keeps the maximum. Example: (-100, 5),
        // (100, 8), (50, 3) sorts to (50, 3), (100, 8), (-100, 5) and reduces to (50, 3), (100,
        // 8).
        for (var index = 1; index < segments.Count; index++)
        {
            if (Double.IsEqual(Math.Abs(retMaxRmsListAscending.Last().RotationalSpeed), Math.Abs(segments[index].RotationalSpeed)))
            {
                continue;
            }

            retMaxRmsListAscending.Add(segments[index]);
        }


        return retMaxRmsListAscending;
    }

    internal static List<TSegment> SortAndReduceSegmentsToMaxTorquePerRotationalSpeedDescending<TSegment>(
        List<TSegment> segments) where TSegment : ISegment
    {
        if (segments == null || 0 >= segments.Count)
        {
            return segments;
        }

        var reducedSegmentsAsc = SortAndReduceSegmentsToMaxTorquePerRotationalSpeedAscending(segments);
        // Reverses the newly built reduced list in place, so the result runs from the highest to
        // the lowest absolute speed.
        reducedSegmentsAsc.Reverse();

        return reducedSegmentsAsc;
    }



    /// <summary>
    /// Orders by ascending absolute speed; for equal absolute speeds, orders by descending absolute
    /// torque. It returns 0 only when both values match.
    /// </summary>
    internal static int SortSegmentsByRevolutionAndTorque<TSegment>(TSegment first, TSegment second) where TSegment : ISegment
    {
        if (Double.IsEqual(Math.Abs(first.RotationalSpeed), Math.Abs(second.RotationalSpeed)))
        {
            if (Double.IsGreater(Math.Abs(first.Torque), Math.Abs(second.Torque)))
            {
                return -1;
            }

            if (Double.IsEqual(Math.Abs(first.Torque), Math.Abs(second.Torque)))
            {
                return 0;
            }

            return 1;
        }
        if (Double.IsLower(Math.Abs(first.RotationalSpeed), Math.Abs(second.RotationalSpeed)))
        {
            return -1;
        }

        return 1;
    }
}
