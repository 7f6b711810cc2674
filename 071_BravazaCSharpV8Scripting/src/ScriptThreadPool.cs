/*
 * Runs queued delegates on a fixed set of dedicated background threads and hands each caller a
 * task for the delegate's outcome. Both ExecuteAsync overloads wrap the delegate so its result or
 * exception is stored in a TaskCompletionSource. They then add it to one shared BlockingCollection
 * that every worker drains through WorkerThreadLoop. Dispose cancels the shared token, waits for
 * each worker to finish its current action, then runs whatever is still queued on the calling
 * thread.
 */
using System.Collections.Concurrent;

namespace Bravaza.CSharpV8.Scripting;

/// <summary>
/// Thread pool for running script work.
/// </summary>
public sealed class ScriptThreadPool : IDisposable
{
    /// <summary>
    /// One entry per worker; the length is fixed at construction and is what ThreadCount reports.
    /// </summary>
    private readonly Thread[] _threads;
    private readonly BlockingCollection<Action> _queue;
    private readonly CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// Copied out of the source so workers can wait on it; cancelling the source in Dispose ends
    /// every worker loop.
    /// </summary>
    private readonly CancellationToken _cancellationToken;

    /// <summary>
    /// default pool
    /// </summary>
    public static ScriptThreadPool Default { get; set; }

    /// <summary>
    /// thread count
    /// </summary>
    public int ThreadCount => _threads.Length;

    /// <summary>
    /// constructor
    /// </summary>
    public ScriptThreadPool() : this(-1)
    {
    }

    /// <summary>
    /// constructor
    /// </summary>
    public ScriptThreadPool(int maxSize)
    {
        if (maxSize <= 0)
        {
            // Zero or negative sizes, including the -1 passed by the parameterless constructor,
            // fall back to four threads per processor, for example 32 on an 8-processor machine.
            maxSize = Environment.ProcessorCount * 4;
        }
        _threads = new Thread[Math.Max(maxSize, 1)];
        // A bound of int.MaxValue means Add effectively never blocks callers.
        _queue = new BlockingCollection<Action>(int.MaxValue);
        _cancellationTokenSource = new CancellationTokenSource();
        _cancellationToken = _cancellationTokenSource.Token;
        for (int i = 0; i < _threads.Length; i++)
        {
            // Background threads do not keep the process alive if Dispose is never called.
            var thread = new Thread(WorkerThreadLoop)
            {
                IsBackground = true,
                Name = $"{nameof(ScriptThreadPool)}Worker{i}"
            };
            _threads[i] = thread;
            thread.Start();
        }
    }

    /// <summary>
    /// Dispose the thread pool.
    /// </summary>
    public void Dispose()
    {
        _cancellationTokenSource?.Cancel();
        for (int i = 0; i < _threads.Length; i++)
        {
            // Join waits for each worker to finish the action it is running, since cancellation
            // only interrupts Take, not an action already in progress.
            _threads[i].Join();
        }
        // Actions still queued at cancellation, or added before CompleteAdding, run here on the
        // disposing thread, so their tasks complete.
        _queue?.CompleteAdding();
        foreach (Action action in _queue.GetConsumingEnumerable())
        {
            action();
        }
        _queue?.Dispose();
        _cancellationTokenSource?.Dispose();
    }

    /// <summary>
    /// Execute an action.
    /// </summary>
    public Task ExecuteAsync(Action action)
    {
        // Continuations run asynchronously, so code awaiting the task does not run inline on the
        // worker thread and hold it.
        var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        Task task = tcs.Task;
        Action wrappedAction = () =>
        {
            try
            {
                // Exceptions are caught here and stored on the task, so a failing delegate does
                // not reach WorkerThreadLoop and the worker keeps running.
                action();
                tcs.SetResult();
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }
        };
        _queue.Add(wrappedAction);
        return task;
    }

    /// <summary>
    /// Execute a function.
    /// </summary>
    public Task<TResult> ExecuteAsync<TResult>(Func<TResult> func)
    {
        var tcs = new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);
        Task<TResult> task = tcs.Task;
        Action wrappedAction = () =>
        {
            try
            {
                TResult result = func();
                tcs.SetResult(result);
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }
        };
        _queue.Add(wrappedAction);
        return task;
    }

    private void WorkerThreadLoop()
    {
        try
        {
            while (!_cancellationToken.IsCancellationRequested)
            {
                // Take blocks until an action arrives and throws OperationCanceledException once
                // the token is cancelled, which ends the loop.
                Action action = _queue.Take(_cancellationToken);
                action();
            }
        }
        catch (OperationCanceledException)
        {
            // Graceful shutdown
        }
        catch (ObjectDisposedException)
        {
            // The queue is disposed
        }
        catch (InvalidOperationException)
        {
            // The queue is completed
        }
    }
}
