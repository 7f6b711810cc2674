/*
 * Offers a second service base whose work comes from an injected job object instead of an
 * override, plus a base class for such jobs that supplies a logger. The request flow is the same:
 * a cache lookup, then on a miss the job's Execute runs as a PrioritizedTask on the
 * infrastructure's scheduler. Non-default results are cached, progress goes to 0 and then 100, and
 * the awaiting code must resume on the calling thread. This ServiceBaseCommon is a separate class
 * with its own static counter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.Commons.Progress;

namespace Shared.Common.ApplicationServices.Commons.ServiceBaseEx;

public abstract class ServiceBaseCommon
{
    /// <summary>
    /// Separate from the counter in the parent namespace's ServiceBaseCommon; this one is shared by
    /// all ServiceBaseEx types.
    /// </summary>
    private static int _requestAsyncCounter;

    protected ServiceBaseCommon()
    {
    }

    protected static int IncrementRequestAsyncCounter()
    {
        return ++_requestAsyncCounter;
    }
}

public abstract class ServiceBaseEx<TInputData, TOutputData> : ServiceBaseCommon, IServiceBase<TInputData, TOutputData> where TInputData : ICloneable<TInputData>
where TOutputData : ICloneable<TOutputData>
{
    protected ISizerLogger SizerLogger { get; }
    private readonly TaskPriority _taskPriority;
    private readonly RequestCache<TInputData, TOutputData> _requestCache;
    private readonly TaskScheduler _taskScheduler;
    private readonly IServiceJobEx<TInputData, TOutputData> _serviceJob;

    /// <summary>
    /// The job is stored as given and called on every cache miss, from both request paths. The
    /// infrastructure must be non-null and yield a logger; a null scheduler falls back to
    /// TaskScheduler.Default.
    /// </summary>
    protected ServiceBaseEx(IServiceJobEx<TInputData, TOutputData> serviceJob, IServiceInfrastructure serviceInfrastructure, TaskPriority taskPriority, uint maxRequestCacheSize)
    {
        if (serviceInfrastructure == null)
            throw new ArgumentNullException("serviceInfrastructure");

        _taskScheduler = serviceInfrastructure.PrioritizedTaskScheduler;
        SizerLogger = serviceInfrastructure.SizerLogging?.GetLogger(GetType().Name);

        if (SizerLogger == null)
            throw new ArgumentException("SizerLogger");

        if (_taskScheduler == null)
            _taskScheduler = TaskScheduler.Default;

        _taskPriority = taskPriority;
        _serviceJob = serviceJob;
        _requestCache = new RequestCache<TInputData, TOutputData>(maxRequestCacheSize);
    }

    public async Task<TOutputData> RequestAsync(TInputData inputData, CancelableProgress<int> progress, CancellationToken cancellationToken)
    {
        if (inputData == null)
            throw new ArgumentNullException("inputData");

        TOutputData outputData = default;

        //########## Special thread handling for asynchronous calls
        var localRequestAsyncCounter = IncrementRequestAsyncCounter();
        var callerThreadId = LogBeforeAsyncAwait();

        const bool isCachable = true;
        try
        {
            // A hit returns a clone from the cache and nothing is awaited, so the method finishes
            // on the caller's thread without a thread switch.
            if (!_requestCache.TryGetCachedOutputData(inputData, out outputData) || !isCachable)
            {
                //Optional step #3: initialize progress object with 0
                progress?.Report(0, cancellationToken);

                //Run ServiceJob on a worker thread since its CPU intensive rather than I/O intensive + keep track via 'await'
                var prioritizedTask = new PrioritizedTask<TOutputData>(() => _serviceJob.Execute(inputData, progress, cancellationToken), cancellationToken, _taskPriority);
                // The token is given to the task as well as to the job. If cancellation is
                // requested before the task starts, the task ends canceled and the await throws
                // OperationCanceledException.
                prioritizedTask.Start(_taskScheduler);
                //more options: RunSynchronously; Start; ContinueWith; ...

                outputData = await prioritizedTask;

                // Only non-default outputs are cached, and the cache keeps its own clones of input
                // and output.
                if (!Equals(outputData, default(TOutputData)))
                    _requestCache.CacheOutputData(inputData, outputData);
            }
        }
        finally
        {
            //Set progress to 100% when execution is finished (progress is sometimes used for internal progress calculations => must be set to 100% in ANY case)
            progress?.Report(100, cancellationToken);
        }
        // A cache hit reports 100 without reporting 0 first.
        LogAfterAsyncAwait(callerThreadId, localRequestAsyncCounter);

        return outputData;
    }

    /// <summary>
    /// Runs the job inline on the caller's thread with null progress and a non-cancelable token, so
    /// Execute implementations must tolerate null progress. The scheduler and its priorities are
    /// not used.
    /// </summary>
    public TOutputData RequestSync(TInputData inputData)
    {
        if (inputData == null) throw new ArgumentNullException("inputData");

        TOutputData outputData = default;

        if (!_requestCache.TryGetCachedOutputData(inputData, out outputData))
        {
            //synchronous startup
            outputData = _serviceJob.Execute(inputData, null, default(CancellationToken)); //this may takes > 100ms 

            if (!Equals(outputData, default(TOutputData)))
                _requestCache.CacheOutputData(inputData, outputData);
        }

        return outputData;
    }

    /// <summary>
    /// Compares the thread the code resumed on with the one recorded before the await. On a
    /// mismatch it writes a fatal message to console and log, then sleeps int.MaxValue
    /// milliseconds, about 24.8 days, which holds that thread and keeps RequestAsync from
    /// completing. Exceptions from the job skip this check.
    /// </summary>
    private void LogAfterAsyncAwait(int callerThreadId, int localRequestAsyncCounter)
    {
        var currentThreadId = Environment.CurrentManagedThreadId;

        if (callerThreadId != currentThreadId)
        {
            Console.WriteLine(@"Fatal error: code after async await runs in an invalid thread");
            Console.WriteLine(@"             code after async await MUST run in the same thread that called RequestAsync (usually the main thread)");
            Console.WriteLine(@"             if using SilentTST: use SilentTstAndWaitHelper.CreateSilentTstAndSingleThreadedSynchronizationContext to create SilentTst and let it run in a SingleThreadSynchronizationContext");
            Console.WriteLine(@"                                 instead of Thread.Sleep use SilentTstAndWaitHelper.WaitAndDispatch");
            Console.WriteLine(@"             if not: use SynchronizationContextHelper.Initialize before calling RequestAsync");
            Console.WriteLine(@"                     instead of Thread.Sleep use SynchronizationContextHelper.WaitAndDispatch");

            SizerLogger.Fatal(@"Fatal error: code after async await runs in an invalid thread");
            SizerLogger.Fatal(@"             code after async await MUST run in the same thread that called RequestAsync (usually the main thread)");
            SizerLogger.Fatal(@"             if using SilentTST: use SilentTstAndWaitHelper.CreateSilentTstAndSingleThreadedSynchronizationContext to create SilentTst and let it run in a SingleThreadSynchronizationContext");
            SizerLogger.Fatal(@"                                 instead of Thread.Sleep use SilentTstAndWaitHelper.WaitAndDispatch");
            SizerLogger.Fatal(@"             if not: use SynchronizationContextHelper.Initialize before calling RequestAsync");
            SizerLogger.Fatal(@"                     instead of Thread.Sleep use SynchronizationContextHelper.WaitAndDispatch");

            Thread.Sleep(int.MaxValue);
        }
    }

    private int LogBeforeAsyncAwait()
    {
        return Environment.CurrentManagedThreadId;
    }
}

/// <summary>
/// Base for jobs passed to ServiceBaseEx. It resolves a logger named after the concrete job type
/// and throws ArgumentException when the infrastructure or the logger is missing.
/// </summary>
public abstract class ServiceJobExBase<TInputData, TOutputData> : IServiceJobEx<TInputData, TOutputData>
{
    protected ISizerLogger SizerLogger { get; }

    protected ServiceJobExBase(IServiceInfrastructure serviceInfrastructure)
    {
        if (serviceInfrastructure == null) throw new ArgumentException("serviceInfrastructure");

        SizerLogger = serviceInfrastructure.SizerLogging?.GetLogger(GetType().Name);
        if (SizerLogger == null) throw new ArgumentException("SizerLogger");
    }

    /// <summary>
    /// Derived jobs do the work here and may receive null progress when called through RequestSync.
    /// </summary>
    public abstract TOutputData Execute(TInputData input, CancelableProgress<int> progress, CancellationToken cancelToken);
}
