/*
 * Immutable time slice for CPU load calculations. It holds start time and duration with units, the
 * task type, and whether the slice completes its task, which defaults to false.
 */
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;


internal class LoadTimeSlice : ITimeSlice
{
    public LoadTimeSlice(ValueWithUnit startTime, ValueWithUnit duration, string type, bool finishesAssociatedTask = false)
    {
        StartTime = startTime;
        Duration = duration;
        TaskType = type;
        FinishesAssociatedTask = finishesAssociatedTask;
    }

    public ValueWithUnit StartTime { get; }

    public ValueWithUnit Duration { get; }

    public string TaskType { get; }

    public bool FinishesAssociatedTask { get; }
}
