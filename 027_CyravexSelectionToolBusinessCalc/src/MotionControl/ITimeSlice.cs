/*
 * Describes one slice of a schedule: its task type, start time and duration, and whether it
 * finishes that task.
 */
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.MotionControl
{
    public interface ITimeSlice
    {
        ValueWithUnit Duration { get; }

        bool FinishesAssociatedTask { get; }

        ValueWithUnit StartTime { get; }

        string TaskType { get; }
    }
}
