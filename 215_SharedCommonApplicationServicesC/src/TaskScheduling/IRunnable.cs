namespace Shared.Common.ApplicationServices.Commons.TaskScheduling;

/// <summary>
/// Defines methods and properties necessary to represent a task.
/// </summary>
public interface IRunnablePriority
{
    /// <summary>
    /// Gets the importance level of this task.
    /// </summary>
    /// <remarks>
    /// Tasks with a higher priority are executed before tasks with a lower priority.
    /// </remarks>
    TaskPriority Priority { get; }
}

/// <summary>
/// Specifies possible priority levels for processing tasks.
/// </summary>
public enum TaskPriority
{
    /// <summary>
    /// The task can be processed when other higher-priority tasks are available.
    /// </summary>
    VeryLow,
    /// <summary>
    /// The task can be processed after high-priority tasks are processed.
    /// </summary>
    Low,
    /// <summary>
    /// The default priority level.
    /// </summary>
    Normal,
    /// <summary>
    /// The task has a higher priority than normal tasks.
    /// </summary>
    High,
    /// <summary>
    /// The task has the highest priority level and is processed before other tasks.
    /// </summary>
    VeryHigh
}
