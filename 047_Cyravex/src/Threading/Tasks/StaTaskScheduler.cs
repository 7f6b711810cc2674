/*
 * Runs tasks on a fixed set of background threads set to the single-threaded apartment, all
 * pulling from one blocking queue. QueueTask only adds to the queue, and each worker takes tasks
 * in turn and runs them. A task that ends with an exception is logged as a warning through the
 * service locator's logger. Dispose stops further additions, waits for the workers to drain the
 * queue and exit, then disposes the queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cyravex.Logging;
using Cyravex.ServiceLocation;

namespace Cyravex.Threading.Tasks
{
  public sealed class StaTaskScheduler : TaskScheduler, IDisposable
  {
    /// <summary>
    /// Shared instance with one worker thread, created when the type is first used.
    /// </summary>
    public static readonly TaskScheduler Default = new StaTaskScheduler();

    public StaTaskScheduler(int numberOfThreads = 1)
    {
      if (numberOfThreads < 1)
        throw new ArgumentOutOfRangeException("numberOfThreads");

      _tasks = new BlockingCollection<Task>();

      _threads = Enumerable.Range(0, numberOfThreads).Select(i =>
      {
        var thread = new Thread(DoWork)
        {
          IsBackground = true,
          Name = string.Format("StaTaskScheduler.{0}", i)
        };
        // The apartment state must be set before Start, because it cannot be changed once the
        // thread is running.
        thread.SetApartmentState(ApartmentState.STA);
        return thread;
      })
      .ToList();
      _threads.ForEach(t => t.Start());
    }

    public override int MaximumConcurrencyLevel { get { return _threads.Count; } }

    public void Dispose()
    {
      if (null == _tasks) return;

      // Request that the BlockingCollection<T> not accept any more additions
      // This causes all BlockingCollection<T>.GetConsumingEnumerable() loops to automatically
      // exit when the queue goes empty, rather than blocking to wait for more elements.
      _tasks.CompleteAdding();

      // Join blocks until each worker has finished the remaining queued tasks, and any exception
      // it raises is swallowed.
      foreach (var t in _threads)
        try { t.Join(); }
        catch { }

      // Cleanup
      _tasks.Dispose();
      // With the field null, a second Dispose returns at the first check.
      _tasks = null;
    }

    private void DoWork()
    {
      // The enumeration blocks while the queue is empty and ends only once CompleteAdding has been
      // called and the queue is drained.
      foreach (var t in _tasks.GetConsumingEnumerable())
      {
        TryExecuteTask(t);

        var task = t;
        if(task.Exception != null)
          ServiceLocator.Current.GetInstance<ILogger>().Warning(task.Exception, task);
      }
    }

    private readonly List<Thread> _threads;

    protected override IEnumerable<Task> GetScheduledTasks()
    {
      return _tasks.ToArray();
    }

    private BlockingCollection<Task> _tasks;

    protected override void QueueTask(Task task)
    {
      _tasks.Add(task);
    }

    protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
    {
      // Inlining is allowed only when the caller is itself an STA thread. Otherwise the task stays
      // queued for a worker.
      return Thread.CurrentThread.GetApartmentState() == ApartmentState.STA && TryExecuteTask(task);
    }
  }
}
