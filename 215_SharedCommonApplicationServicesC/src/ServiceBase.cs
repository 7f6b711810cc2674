/*
 * Provides an abstract base for services that compute an output from an input, with a request
 * cache and priority scheduling. RequestAsync checks the cache; on a miss it runs the derived
 * JobFunction as a PrioritizedTask on the infrastructure's scheduler, awaits it, caches any
 * non-default result and reports progress 0 and then 100. RequestSync does the same lookup but
 * runs JobFunction on the calling thread. After the await, RequestAsync must resume on the thread
 * that called it.
 */
using System;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Siemens.Sizer.Logging.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Common.ApplicationServices.Commons;

public abstract class ServiceBaseCommon
{
    /// <summary>
    /// Static in a non-generic class, so one counter is shared by every closed ServiceBase type in
    /// this namespace.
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


public abstract class ServiceBase<TInputData, TOutputData> : ServiceBaseCommon, IServiceBase<TInputData, TOutputData>
	where TInputData : ICloneable<TInputData>
	where TOutputData : ICloneable<TOutputData>
{
	protected ISizerLogger SizerLogger { get; }

	private readonly TaskScheduler _taskScheduler;
    private readonly TaskPriority _taskPriority = TaskPriority.Normal;
    private readonly RequestCache<TInputData, TOutputData> _RequestCache;

    /// <summary>
    /// A null infrastructure or a missing logger throws, while a missing scheduler falls back to
    /// TaskScheduler.Default. The logger is named after the concrete derived type, and a zero cache
    /// size makes RequestCache throw.
    /// </summary>
    protected ServiceBase(IServiceInfrastructure serviceInfrastructure, TaskPriority taskPriority,  uint maxRequestCacheSize)
    {
        if (serviceInfrastructure == null)
            throw new ArgumentNullException("serviceInfrastructure");

        _taskScheduler = serviceInfrastructure.PrioritizedTaskScheduler;
        SizerLogger = serviceInfrastructure.SizerLogging?.GetLogger(GetType().Name);

        if (SizerLogger == null)
            throw new ArgumentException("serviceInfrastructure");

        if (_taskScheduler == null)
            _taskScheduler = TaskScheduler.Default;

        _taskPriority = taskPriority;
        _RequestCache = new RequestCache<TInputData, TOutputData>(maxRequestCacheSize);
    }

    /// <summary>
    /// Does the actual work. Under RequestAsync it runs on a scheduler thread; under RequestSync it
    /// runs on the caller's thread with null progress and a non-cancelable token, so
    /// implementations must accept a null progress.
    /// </summary>
    protected abstract TOutputData JobFunction(TInputData input, CancelableProgress<int> progress, CancellationToken cancelToken);

	public async Task<TOutputData> RequestAsync(TInputData inputData, CancelableProgress<int> progress,
		CancellationToken cancellationToken)
	{
		if (inputData == null)
			throw new ArgumentNullException("inputData");

		TOutputData outputData = default;

		//########## Special thread handling for asynchronous calls
		var localRequestAsyncCounter = IncrementRequestAsyncCounter();
		// The caller's thread id is kept so LogAfterAsyncAwait can check where execution resumed.
		var callerThreadId = LogBeforeAsyncAwait();

		const bool isCachable = true;
		try
		{
			// On a hit no task is created and nothing is awaited, so the method completes
			// synchronously on the caller's thread.
			if (!_RequestCache.TryGetCachedOutputData(inputData, out outputData) || !isCachable)
			{
				//Optional step #3: initialize progress object with 0
				progress?.Report(0, cancellationToken);

                //Run ServiceJob on a worker thread since its CPU intensive rather than I/O intensive + keep track via 'await'
                var prioritizedTask = new PrioritizedTask<TOutputData>(() => JobFunction(inputData, progress, cancellationToken), cancellationToken, _taskPriority);
                // Start hands the task to the scheduler; a PrioritizedTaskScheduler orders its
                // queue by the priority passed above.
                prioritizedTask.Start(_taskScheduler);
                //more options: RunSynchronously; Start; ContinueWith; ...
				outputData = await prioritizedTask;

				// A job that returns default is not cached, so it runs again on the next equal
				// request.
				if (!Equals(outputData, default(TOutputData)))
					_RequestCache.CacheOutputData(inputData, outputData);
			}
		}
		finally
		{
			//Set progress to 100% when execution is finished (progress is sometimes used for internal progress calculations => must be set to 100% in ANY case)
			progress?.Report(100, cancellationToken);
		}
		// A cache hit skips the scheduling and reports 100 without reporting 0 first.
		LogAfterAsyncAwait(callerThreadId, localRequestAsyncCounter);

        return outputData;
	}

	/// <summary>
	/// If execution resumed on another thread, writes a fatal message to console and log, then
	/// sleeps int.MaxValue milliseconds, about 24.8 days, so the request does not return in
	/// practice. This is not reached when the job throws, since the exception leaves through the
	/// finally block.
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


	/// <summary>
	/// Does the same cache lookup as RequestAsync, but the job runs inline without progress,
	/// cancellation, priority ordering or a thread check.
	/// </summary>
	public TOutputData RequestSync(TInputData inputData)
    {
		if (inputData == null) throw new ArgumentNullException("InputData must not be null!");

		TOutputData outputData = default;

        if (!_RequestCache.TryGetCachedOutputData(inputData, out outputData))
        {
            //synchronous startup
            outputData = JobFunction(inputData, null, default(CancellationToken)); //this may takes > 100ms 

            if (!Equals(outputData, default(TOutputData)))
                _RequestCache.CacheOutputData(inputData, outputData);
        }

        return outputData;
    }
}
