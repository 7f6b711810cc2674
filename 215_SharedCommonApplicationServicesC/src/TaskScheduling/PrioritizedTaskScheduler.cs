using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Common.ApplicationServices.Commons.TaskScheduling;

/// <summary>
/// Runs queued tasks on at most maxDegreeOfParallelism thread pool workers, always taking the
/// highest-priority task next.
/// </summary>
public class PrioritizedTaskScheduler : TaskScheduler
{
    // Indicates whether the current thread is processing work items.
    [ThreadStatic]
    private static bool _currentThreadIsProcessingItems;

    private readonly List<Task> _tasksQueued = new List<Task>();
    private readonly List<Task> _tasksExecuted = new List<Task>();
    /// <summary>
    /// Counts worker loops that are requested or running and is only changed under the _tasksQueued
    /// lock; it never exceeds _maxDegreeOfParallelism.
    /// </summary>
    private int _delegatesQueuedOrRunning;
    private readonly int _maxDegreeOfParallelism;
    public sealed override int MaximumConcurrencyLevel => _maxDegreeOfParallelism;

    /// <summary>
    /// Initializes a new instance of the PrioritizedTaskScheduler with the specified concurrency level.
    /// </summary>
    /// <param name="maxDegreeOfParallelism">The maximum number of threads to allow for concurrent processing.</param>
    public PrioritizedTaskScheduler(int maxDegreeOfParallelism)
    {
        if (maxDegreeOfParallelism < 1) throw new ArgumentOutOfRangeException("maxDegreeOfParallelism");
        _maxDegreeOfParallelism = maxDegreeOfParallelism;
    }

    /// <summary>
    /// Queues a task to the scheduler.
    /// </summary>
    /// <param name="task">The task to be queued.</param>
    protected sealed override void QueueTask(Task task)
    {
        lock (_tasksQueued)
        {
            _tasksQueued.Add(task);
            // List.Sort is not stable, so tasks of equal priority may run in any order.
            _tasksQueued.Sort();

            // Starts a new worker only below the limit; otherwise an already running loop picks
            // the task up.
            if (_delegatesQueuedOrRunning < _maxDegreeOfParallelism)
            {
                ++_delegatesQueuedOrRunning;
                NotifyThreadPoolOfPendingWork();
            }
        }
    }

    /// <summary>
    /// Informs the ThreadPool that there's work to be executed for this scheduler.
    /// </summary>
    private void NotifyThreadPoolOfPendingWork()
    {
        // Each worker drains the queue until it is empty, then gives up its slot under the same
        // lock that QueueTask uses, so no queued task can be stranded.
        ThreadPool.QueueUserWorkItem(_ =>
        {
            try
            {
                _currentThreadIsProcessingItems = true;
                var stayInThisLoop = true;

                while (stayInThisLoop)
                {
                    Task item = null;

                    lock (_tasksQueued)
                    {
                        if (_tasksQueued.Count == 0)
                        {
                            --_delegatesQueuedOrRunning;
                            stayInThisLoop = false;
                        }
                        else
                        {
                            item = _tasksQueued.ElementAt(0);
                            _tasksQueued.RemoveAt(0);
                            // Executed tasks are remembered so WaitUntilAllJobsAreExited can wait
                            // on them; the list only shrinks when that method runs.
                            _tasksExecuted.Add(item);
                        }
                    }

                    if (item != null)
                    {
                        TryExecuteTask(item);
                    }
                }
            }
            finally
            {
                // Reset the current thread's state.
                _currentThreadIsProcessingItems = false;
            }
        }, null);
    }

    /// <summary>
    /// Tries to execute a task.
    /// </summary>
    /// <param name="task">The task to be executed.</param>
    /// <param name="taskWasPreviouslyQueued">A Boolean denoting whether or not task has previously been queued.</param>
    /// <returns>A Boolean value indicating whether the task was executed inline.</returns>
    protected sealed override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
    {
        // Inline execution only happens on this scheduler's own worker threads, which keeps the
        // concurrency limit.
        if (!_currentThreadIsProcessingItems) return false;
        if (taskWasPreviouslyQueued) TryDequeue(task);
        return TryExecuteTask(task);
    }

    /// <summary>
    /// Tries to dequeue a task.
    /// </summary>
    /// <param name="task">The task to be dequeued.</param>
    /// <returns>A Boolean denoting whether the task was removed from the queue.</returns>
    protected sealed override bool TryDequeue(Task task)
    {
        lock (_tasksQueued)
        {
            return _tasksQueued.Remove(task);
        }
    }

    /// <summary>
    /// Gets the tasks scheduled to this scheduler.
    /// </summary>
    /// <returns>An IEnumerable containing the tasks currently scheduled.</returns>
    protected sealed override IEnumerable<Task> GetScheduledTasks()
    {
        var lockTaken = false;
        try
        {
            // Does not block; a debugger query while the lock is held gets NotSupportedException,
            // which the TaskScheduler contract allows.
            Monitor.TryEnter(_tasksQueued, ref lockTaken);

            if (lockTaken)
                return _tasksQueued.ToArray();

            throw new NotSupportedException();
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(_tasksQueued);
        }
    }

    /// <summary>
    /// Waits for all tasks to exit.
    /// </summary>
    public void WaitUntilAllJobsAreExited()
    {
        Task[] executed;
        lock (_tasksQueued)
        {
            executed = _tasksExecuted.ToArray();
        }

        foreach (var task in executed)
        {
            try
            {
                task.Wait();
            }
            catch (AggregateException)
            {
            }
        }

        lock (_tasksQueued)
        {
            foreach (var task in executed)
            {
                _tasksExecuted.Remove(task);
            }
        }
    }
}
