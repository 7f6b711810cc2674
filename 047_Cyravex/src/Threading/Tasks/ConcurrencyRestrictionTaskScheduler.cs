using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Cyravex.Threading.Tasks
{
  /// <summary>
  /// Runs queued tasks on thread-pool threads, never using more than the given number of workers at
  /// once.
  /// </summary>
  public class ConcurrencyRestrictionTaskScheduler : TaskScheduler
  {
    private readonly int _maxConcurrentThreads;

    // Indicates whether the current thread is processing work items.
    [ThreadStatic]
    private static bool _currentThreadIsProcessingItems;

    // The list of tasks to be executed
    private readonly LinkedList<Task> _tasks = new LinkedList<Task>();

    // Queues a task to the scheduler.
    protected sealed override void QueueTask(Task task)
    {
      // Add the task to the list of tasks to be processed.  If there aren't enough
      // delegates currently queued or running to process tasks, schedule another
      lock (_tasks)
      {
        _tasks.AddLast(task);
        // A new worker is started only while fewer than the limit are queued or running; otherwise
        // a running worker will pick the task up.
        if (_queuedOrRunningTasks < _maxConcurrentThreads)
        {
          ++_queuedOrRunningTasks;
          NotifyThreadPoolOfPendingWork();
        }
      }
    }

    // Informs the ThreadPool that there's work to be executed for this scheduler.
    private void NotifyThreadPoolOfPendingWork()
    {
      // Each worker keeps draining the queue until it is empty, then gives back its slot. The
      // counter is changed only under the same lock as the queue, so a task can't be left queued
      // with no worker.
      ThreadPool.UnsafeQueueUserWorkItem(_ =>
      {
        // Note that the current thread is now processing work items.
        // This is necessary to enable inlining of tasks into this thread.
        _currentThreadIsProcessingItems = true;
        try
        {
          // Process all available items in the queue.
          while (true)
          {
            Task item;
            lock (_tasks)
            {
              // When there are no more items to be processed,
              // note that we're done processing, and get out.
              if (_tasks.Count == 0)
              {
                // The slot is given back while the lock is still held, so a task queued right
                // after will start a new worker.
                --_queuedOrRunningTasks;
                break;
              }

              // Get the next item from the queue
              item = _tasks.First.Value;
              // The task runs outside the lock, so other workers can keep dequeuing.
              _tasks.RemoveFirst();
            }

            // Execute the task we pulled out of the queue
            TryExecuteTask(item);
          }
        }
        // We're done processing items on the current thread
        finally { _currentThreadIsProcessingItems = false; }
      }, null);
    }

    // Attempts to execute the specified task on the current thread.
    protected sealed override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
    {
      // If this thread isn't already processing a task, we don't support inlining
      if (!_currentThreadIsProcessingItems) return false;

      // If the task was previously queued, remove it from the queue
      if (taskWasPreviouslyQueued)
        TryDequeue(task);

      // Try to run the task.
      return TryExecuteTask(task);
    }

    // Attempts to remove a previously scheduled task from the scheduler.
    protected sealed override bool TryDequeue(Task task)
    {
      // Returns false when the task has already been taken by a worker.
      lock (_tasks) return _tasks.Remove(task);
    }

    // Gets the maximum concurrency level supported by this scheduler.
    public sealed override int MaximumConcurrencyLevel { get { return _maxConcurrentThreads; } }

    // Gets an enumerable of the tasks currently scheduled on this scheduler.
    protected sealed override IEnumerable<Task> GetScheduledTasks()
    {
      // If the lock can't be taken at once, NotSupportedException tells debuggers the list isn't
      // available.
      bool lockTaken = false;
      try
      {
        Monitor.TryEnter(_tasks, ref lockTaken);
        if (lockTaken) return _tasks.ToArray();
        else throw new NotSupportedException();
      }
      finally
      {
        if (lockTaken) Monitor.Exit(_tasks);
      }
    }

    // The number of tasks currently being executed or scheduled for execution.
    private int _queuedOrRunningTasks = 0;

    public ConcurrencyRestrictionTaskScheduler(int maxConcurrentThreads)
    {
      // At least one worker is needed, or no queued task would ever run.
      if (maxConcurrentThreads < 1) throw new ArgumentOutOfRangeException("maxConcurrentThreads");
      _maxConcurrentThreads = maxConcurrentThreads;
    }
  }

}
