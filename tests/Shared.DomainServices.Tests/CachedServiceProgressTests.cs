/*
 * Checks that cached application services report progress 100 when a request is answered from
 * their cache. Each service is first called with RequestSync to fill the cache for an input, then
 * called again with RequestAsync for the same input. ReportedProgress runs that second call to
 * completion and returns the first progress value it saw.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Shared.DomainServices.Tests;

public class CachedServiceProgressTests
{
    private sealed class NoLogging : ISizerLogging, ISizerLogger
    {
        public ISizerLogger GetLogger(string contextName) => this;
        public void Trace(string message) { }
        public void Trace(Exception exception, string message) { }
        public void Debug(string message) { }
        public void Debug(Exception exception, string message) { }
        public void Info(string message) { }
        public void Info(Exception exception, string message) { }
        public void Warning(string message) { }
        public void Warning(Exception exception, string message) { }
        public void Error(string message) { }
        public void Error(Exception exception, string message) { }
        public void Fatal(string message) { }
        public void Fatal(Exception exception, string message) { }
    }

    /// <summary>
    /// The first progress value a request reports, or -1; a cache hit completes without an await,
    /// so the request finishes on the calling thread.
    /// </summary>
    private static int ReportedProgress(Func<CancelableProgress<int>, Task> request)
    {
        // A BlockingCollection lets the report arrive from another thread; TryTake waits up to
        // 2000 ms, and -1 means nothing was reported.
        var reported = new BlockingCollection<int>();
        request(new CancelableProgress<int>(reported.Add)).GetAwaiter().GetResult();
        return reported.TryTake(out var value, 2000) ? value : -1;
    }

    [Fact]
    public void A_request_answered_from_the_cache_reports_progress_100()
    {
        // One infrastructure serves both services.
        var infrastructure = new ServiceInfrastructure(null, new NoLogging());

        var imageInput = new GetImageIdInput("", "", ImageType.__Unknown__);
        var imageService = new SS_GetImageId(infrastructure, null);
        // The synchronous call fills the cache, so the asynchronous call with the same input below
        // is a cache hit.
        imageService.RequestSync(imageInput);
        Assert.Equal(100, ReportedProgress(p => imageService.RequestAsync(imageInput, p, CancellationToken.None)));

        var loadInput = new CalculateDiscretizedLoadInput(null);
        var loadService = new SS_CalculateDiscretizedLoad(new CalculateDiscretizedLoadJob(infrastructure), infrastructure);
        // The load service follows the same order: fill the cache, then expect 100 from the hit.
        loadService.RequestSync(loadInput);
        Assert.Equal(100, ReportedProgress(p => loadService.RequestAsync(loadInput, p, CancellationToken.None)));
    }
}
