/*
 * Holds the slices produced by a scheduler run and derives measurements from them. The slices are
 * copied into a list once and every other member only reads it: TimeSlicesAggregate merges
 * adjacent slices of equal type, NettoRunTimes yields one span per execution between chosen task
 * types, and NettoRunTime measures a chosen range of executions of one type. Execution boundaries
 * come from each slice's FinishesAssociatedTask flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule
{
    internal class Schedule : ISchedule
    {
        private IEnumerable<ITimeSlice>            _timeSlicesAggregate;

        public Schedule(IEnumerable<ITimeSlice> timeSlices, bool hasReachedMaxCalculationTime)
        {
            HasReachedMaxCalculationTime = hasReachedMaxCalculationTime;
            TimeSlicesFull = timeSlices.ToList();
        }

        public IEnumerable<ITimeSlice> TimeSlicesFull { get; }
        /// <summary>
        /// The iterator itself is stored, not its result, so each enumeration merges the full list
        /// again.
        /// </summary>
        public IEnumerable<ITimeSlice> TimeSlicesAggregate => _timeSlicesAggregate ?? (_timeSlicesAggregate = Aggregate(TimeSlicesFull));

        public IEnumerable<ValueWithUnit> NettoRunTimes(string ofTaskType)
        {
            return NettoRunTimes(ofTaskType, ofTaskType);
        }

        public IEnumerable<ValueWithUnit> NettoRunTimes(string fromStartOfTaskType, string toEndOfTaskType)
        {
            // Slices of other types are filtered out, but their time still counts, because spans
            // are measured from start times.
            var             slicesOfType = TimeSlicesFull.Where(slice => slice.TaskType == fromStartOfTaskType || slice.TaskType == toEndOfTaskType)
                                                         .ToList();

            while (slicesOfType.Any())
            {
                var         taskStarter = slicesOfType.FirstOrDefault(slice => slice.TaskType == fromStartOfTaskType);

                if (taskStarter == null)
                {
                    yield break;
                }

                // Compared by reference, so the list resumes exactly at the chosen starter.
                slicesOfType = slicesOfType.SkipWhile(slice => slice != taskStarter).ToList();

                // May be the starter itself when it both starts and finishes; without a matching
                // finishing slice the span runs to the last remaining slice, which also empties
                // the list and ends the loop.
                var             taskFinisher = slicesOfType.FirstOrDefault(slice => slice.FinishesAssociatedTask && slice.TaskType == toEndOfTaskType) 
                                               ?? slicesOfType.Last();

                yield return TaskRunTime(taskStarter, taskFinisher);

                // Drops everything up to and including the finisher, so the next search begins
                // after this execution.
                slicesOfType = slicesOfType.SkipWhile(slice => slice != taskFinisher).Skip(1).ToList();
            }
        }

        /// <summary>
        ///     Calculates the runtime for a task of given index and number of executions
        ///     <para />
        ///     Examples: 
        ///     <para />
        ///     The fourth execution of a task takes 23ms: <see cref="NettoRunTime"/>(taskType, 4, 1) == 23
        ///     <para />
        ///     The fourth and fifth execution of a task take in total 54ms: <see cref="NettoRunTime"/>(taskType, 4, 2) == 54
        /// </summary>
        /// <param name="ofTaskType">Task type you are looking for</param>
        /// <param name="ofNthExecution">Index to look for (minimum is first execution)</param>
        /// <param name="forNumberOfExecutions">Number of executions to include (minimum is one)</param>
        /// <returns>Runtime for the task of this configuration</returns>
        public ValueWithUnit NettoRunTime(string ofTaskType, int ofNthExecution, int forNumberOfExecutions)
        {
            if (ofNthExecution <= 0 || forNumberOfExecutions <= 0)
            {
                throw new ArgumentException("ofNthExecution and forNumberOfExecutions must at least be 1 to calculate the run time of a task");
            }

            var             slicesOfTask = TimeSlicesFull.Where(slice => slice.TaskType == ofTaskType);
            // Example: slices of one type at 0 ms (finishing), 5 ms, and 8 ms (finishing, 1 ms
            // long); for the second execution the skip drops the first slice, the start is 5 and
            // the finisher 8, giving 8 - 5 + 1 = 4 ms.
            var             relevantSlices = SkipExecutions(ofNthExecution, slicesOfTask).ToList();
            var             startSlice = relevantSlices.FirstOrDefault();
            // Falls back to the last slice when fewer finishing slices exist than requested, so
            // the result covers whatever remains.
            var             finishSlice = relevantSlices.Where(slice => slice.FinishesAssociatedTask)
                                                        .ElementAtOrDefault(forNumberOfExecutions - 1)
                                          ??
                                          relevantSlices.LastOrDefault();

            if (startSlice == null || finishSlice == null)
            {
                // With no slices of the type, a null value is returned in the unit of the first
                // slice's duration, or in Unit.Number when the schedule is empty.
                return ValueWithUnit.CreateNull(TimeSlicesFull.FirstOrDefault()?.Duration.Unit ?? Unit.Number);
            }

            // Unlike NettoRunTimes, this converts to milliseconds rounded to three decimals.
            return TaskRunTime(startSlice, finishSlice).AsUnit(Unit.MilliSecond).Round(3);
        }

        public bool HasReachedMaxCalculationTime { get; }

        /// <summary>
        /// Each pass drops slices up to and including the next finishing one, so n - 1 passes leave
        /// the sequence starting at the nth execution; when no finisher is left the rest becomes
        /// empty.
        /// </summary>
        private static IEnumerable<ITimeSlice> SkipExecutions(int executionsToSkip, IEnumerable<ITimeSlice> slices)
        {
            for (int i = 1; i < executionsToSkip; i++)
            {
                slices = slices.SkipWhile(slice => slice.FinishesAssociatedTask == false)
                               .Skip(1);
            }

            return slices;
        }

        /// <summary>
        /// Time from the starter's start to the finisher's end, including anything interleaved.
        /// Example: starter at 10 ms and finisher at 14 ms lasting 1 ms gives 5 ms.
        /// </summary>
        private static ValueWithUnit TaskRunTime(ITimeSlice taskStarter, ITimeSlice taskFinisher)
        {
            return taskFinisher.StartTime - taskStarter.StartTime + taskFinisher.Duration;
        }

        // ReSharper disable once ReturnTypeCanBeEnumerable.Local
        private static IEnumerable<ITimeSlice> Aggregate(IEnumerable<ITimeSlice> timeSlices)
        {
            // Consecutive slices of one type merge into a slice with the first start time and the
            // summed durations; every merged slice has its finisher flag set to false.
            ITimeSlice             aggregate = null;

            foreach (var slice in timeSlices)
            {
                if (aggregate == null)
                {
                    aggregate = new LoadTimeSlice(slice.StartTime, slice.Duration, slice.TaskType, false);
                }
                else if (aggregate.TaskType == slice.TaskType)
                {
                    aggregate = new LoadTimeSlice(aggregate.StartTime, aggregate.Duration + slice.Duration, aggregate.TaskType, false);
                }
                else
                {
                    yield return aggregate;
                    aggregate = new LoadTimeSlice(slice.StartTime, slice.Duration, slice.TaskType, false);
                }
            }

            // Emits the last pending run; an empty input yields nothing.
            if (aggregate != null)
            {
                yield return aggregate;
            }
        }
    }
}
