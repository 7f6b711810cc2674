/*
 * Pairs the task list with the maximum simulated run time and gives the pair value equality.
 * Equality needs the same tasks in the same order and an equal MaxRunTime; the hash sums task
 * hashes, so it ignores order but still agrees with Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule
{
    internal class ScheduleConfiguration : IScheduleConfiguration, IEquatable<IScheduleConfiguration>
    {
        private readonly IList<ISequentialTask> _tasks;

        public ScheduleConfiguration(IList<ISequentialTask> tasks, ValueWithUnit maxRunTime)
        {
            MaxRunTime = maxRunTime;
            // The list is stored, not copied, so later changes to it show through Tasks.
            _tasks = tasks;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is IScheduleConfiguration configuration))
            {
                return false;
            }

            return Equals(configuration);
        }

        public override int GetHashCode()
        {
            // unchecked lets the sum wrap on overflow instead of throwing.
            return unchecked(14689 + Tasks.Aggregate(0, (sum, t) => unchecked(sum + t.GetHashCode())) + MaxRunTime.GetHashCode());
        }

        public ValueWithUnit MaxRunTime { get; }
        public IEnumerable<ISequentialTask> Tasks => _tasks;

        public bool Equals(IScheduleConfiguration other)
        {
            if (other == null)
            {
                return false;
            }

            return Tasks.SequenceEqual(other.Tasks) && MaxRunTime.Equals(other.MaxRunTime);
        }
    }
}
