/*
 * Builds a schedule configuration from the runtimes and cycle times a CPU load calculator reports.
 * CreateTasks lazily yields five tasks: motion control, communication, failsafe and two main OB
 * entries, with priorities from 5 down to 1. CreateConfiguration then drops tasks without positive
 * run time, except the two main OB tasks (cycle type "CpuLoad"), and passes the rest with the
 * maximum run time to ScheduleConfiguration. The communication queue length of 2 sets both how
 * many communication runs can be scheduled at once and the failsafe start offset.
 */
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule;

class ConfigurationFactory
{
  private const string MainObPriority = "MainOb";
  private const string MainObZeroTime = "MainObZeroTime";

  private const int MaxCommunicationQueueLength = 2;
  public IScheduleConfiguration CreateConfiguration(ICpuLoadCalculator calculator, ValueWithUnit maxRunTime)
  {
    // ToList runs the iterator here, so every calculator method is called once per configuration;
    // a zero-runtime failsafe task is dropped, but the zero-time main OB task always stays.
    return new ScheduleConfiguration(CreateTasks(calculator).Where(t=>t.CycleType=="CpuLoad"||t.RunTime.AsDouble()>0).ToList(), maxRunTime);
  }

  private IEnumerable<ISequentialTask> CreateTasks(ICpuLoadCalculator calculator)
  {
    yield return ScheduleTask(calculator.MotionControlRuntime(), calculator.MotionControlCycleTime(),"MotionControl");
    yield return ScheduleTask(calculator.CommunicationRuntime(), calculator.CommunicationCycleTime(),"Communication");
    // Failsafe starts late by twice the time that motion control plus a full communication queue
    // needs.
    yield return ScheduleTask(calculator.FailsafeRuntime(), calculator.FailsafeCycleTime(),"Failsafe", FailsafeStartTime(calculator));
    yield return MainOb(calculator.MainObRuntime().AsUnit(Unit.MilliSecond).Round(2), MainObPriority);
    yield return MainOb(0.As(Unit.MilliSecond), MainObZeroTime);
  }

  private static ValueWithUnit FailsafeStartTime(ICpuLoadCalculator calculator)
  {
    // Example: motion 1 ms and communication 0.5 ms give (1 + 0.5 * 2) * 2 = 4; unlike run and
    // cycle times, this value is neither converted to milliseconds nor rounded.
    return (calculator.MotionControlRuntime() + calculator.CommunicationRuntime() * MaxCommunicationQueueLength) * 2d;
  }

  private ISequentialTask MainOb(ValueWithUnit runTime, string partOfMainOb)
  {
    // The run time also serves as the cycle time, and the "CpuLoad" cycle type is what keeps these
    // tasks past the filter in CreateConfiguration.
    return new SequentialTask(runTime, runTime, "CpuLoad", Priority(partOfMainOb), 1, -1);
  }

  private ISequentialTask ScheduleTask(ValueWithUnit runTime, ValueWithUnit cycleTime, string forCycleType, ValueWithUnit? initialStartTime = null)
  {
    // A cycle shorter than the run is raised to the run time, e.g. run 3 ms with cycle 2 ms gives
    // cycle 3 ms; the comparison happens before conversion and rounding.
    if (cycleTime < runTime) 
      cycleTime = runTime;
    return new SequentialTask(runTime.AsUnit(Unit.MilliSecond).Round(2), cycleTime.AsUnit(Unit.MilliSecond).Round(2), forCycleType, Priority(forCycleType), -1, MaxConcurrentSchedules(forCycleType), initialStartTime);
  }

  private int MaxConcurrentSchedules(string forCycleType)
  {
    return forCycleType switch
    {
      "Communication" => MaxCommunicationQueueLength,
      _ => 5
    };
  }

  /// <summary>
  /// Unknown cycle types get 0, below every named task.
  /// </summary>
  private int Priority(string forCycleType)
  {
    return forCycleType switch
    {
      "MotionControl" => 5,
      "Communication" => 4,
      "Failsafe" => 3,
      MainObPriority => 2,
      MainObZeroTime => 1,
      _ => 0
    };
  }
}
