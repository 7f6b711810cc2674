/*
 * Stands in for an idle slot in a schedule: its run and cycle times are the largest double in the
 * given unit, and its priority is int.MinValue, below every priority ConfigurationFactory assigns.
 * It compares equal to any ISequentialTask that matches six properties; InitialStartTime is not
 * among them, and the hash code sums the same six properties.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule;

class IdleTask : ISequentialTask
{
  public const string IdleTaskType = "Idle";
  public IdleTask(Unit unit)
  {
    RunTime = double.MaxValue.As(unit);
    CycleTime = double.MaxValue.As(unit);
  }

  public override bool Equals(object? obj)
  {
    if (obj is not ISequentialTask task)
      return false;
    // Because task is typed ISequentialTask, this calls the overload below rather than recursing
    // into this method.
    return Equals(task);
  }

  public ValueWithUnit RunTime { get; }
  public ValueWithUnit CycleTime { get; }
  public int Priority => int.MinValue;
  public string CycleType => IdleTaskType;
  public int MaxAmountToSchedule => 1;
  public int Executions => -1;
  public ValueWithUnit InitialStartTime => 0.As(RunTime.Unit);
  /// <summary>
  /// Two tasks that differ only in InitialStartTime count as equal.
  /// </summary>
  public bool Equals(ISequentialTask? other)
  {
    if (other == null) return false;
    return Executions == other.Executions
           && MaxAmountToSchedule == other.MaxAmountToSchedule
           && Priority == other.Priority
           && CycleType == other.CycleType
           && CycleTime == other.CycleTime
           && RunTime == other.RunTime;
  }

  public override int GetHashCode()
  {
    // The hash is a sum, so the order of the terms does not matter.
    int hash = 14689;
    hash += Executions.GetHashCode();
    hash += MaxAmountToSchedule.GetHashCode();
    hash += Priority.GetHashCode();
    if (CycleType != null)
      hash += CycleType.GetHashCode();
    hash += CycleTime.GetHashCode();
    hash += RunTime.GetHashCode();
    return hash;
  }
}
