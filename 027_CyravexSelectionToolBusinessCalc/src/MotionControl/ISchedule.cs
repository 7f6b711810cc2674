/*
 * Describes a computed run schedule as full or aggregated time slices. It gives net runtimes per
 * task type, from one task type's start to another's end, or over a count of executions from the
 * nth. It also reports whether the maximum calculation time was reached.
 */
using Cyravex.Shared.Units;
using System.Collections.Generic;

#pragma warning disable CS1591 // Missing XML-Kommentar

namespace Cyravex.SelectionTool.Business.Calculation.MotionControl
{
    public interface ISchedule
    {
        IEnumerable<ITimeSlice> TimeSlicesFull { get; }

        IEnumerable<ITimeSlice> TimeSlicesAggregate { get; }

        IEnumerable<ValueWithUnit> NettoRunTimes(string ofTaskType);

        IEnumerable<ValueWithUnit> NettoRunTimes(string fromStartOfTaskType, string toEndOfTaskType);

        ValueWithUnit NettoRunTime(string ofTaskType, int ofNthExecution, int forNumberOfExecutions);

        bool HasReachedMaxCalculationTime { get; }
    }
}
