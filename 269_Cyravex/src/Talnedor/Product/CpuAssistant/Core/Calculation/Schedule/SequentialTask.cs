/*
 * Immutable description of one periodic task: how long each run takes, how often it repeats, its
 * type and priority, and optional limits. In the scheduler, -1 for Executions means unlimited
 * repetitions and -1 for MaxAmountToSchedule means no cap on queued instances. A larger Priority
 * value runs first.
 */
using System;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule
{
    internal class SequentialTask : ISequentialTask, IEquatable<ISequentialTask>
    {
        public SequentialTask(ValueWithUnit runTime, ValueWithUnit cycleTime,
            string cycleType, int priority, int executions = -1, int maxAmountToSchedule = -1,
            ValueWithUnit initialStartTime = null)
        {
            RunTime = runTime;
            CycleTime = cycleTime;
            CycleType = cycleType;
            Priority = priority;
            // Without an explicit start, the first instance is due at zero, in the cycle time's
            // unit.
            InitialStartTime = initialStartTime ?? 0.As(CycleTime.Unit);
            Executions = executions;
            MaxAmountToSchedule = maxAmountToSchedule;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ISequentialTask task))
            {
                return false;
            }

            return Equals(task);
        }

        /// <summary>
        /// Sums the same members Equals compares and skips a null CycleType, so equal tasks get
        /// equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 14689;
            hashCode += Executions.GetHashCode();
            hashCode += MaxAmountToSchedule.GetHashCode();
            hashCode += Priority.GetHashCode();
            if (CycleType != null)
            {
                hashCode += CycleType.GetHashCode();
            }

            hashCode += CycleTime.GetHashCode();
            hashCode += RunTime.GetHashCode();

            return hashCode;
        }

        public ValueWithUnit InitialStartTime { get; }
        public ValueWithUnit RunTime        { get; }
        public ValueWithUnit CycleTime      { get; }
        public int           Priority          { get; }
        public string        CycleType         { get; }
        public int           MaxAmountToSchedule { get; }
        public int           Executions { get; }

        public bool Equals(ISequentialTask other)
        {
            if (other == null)
            {
                return false;
            }

            // InitialStartTime is not compared, so tasks differing only in start time are equal;
            // the scheduler counts queued instances with this equality.
            return Executions == other.Executions && MaxAmountToSchedule == other.MaxAmountToSchedule && Priority == other.Priority && CycleType == other.CycleType && CycleTime == other.CycleTime && RunTime == other.RunTime;
        }
    }
}
