/*
 * Times a block of code through a disposable scope. StartTimeMeasurement returns a DisposableTimer
 * whose stopwatch starts at construction. Disposing it stops the watch and passes the elapsed span
 * to OnElapsed, which stores it in LastRun, so a using block around the measured code fills
 * LastRun when it ends.
 */
using System;
using Shared.Common.DomainServices.Interfaces;

namespace Shared.Cable.ApplicationServices;

public class Profiler : IProfiler
{
    public class DisposableTimer : IDisposable
    {
        private System.Diagnostics.Stopwatch _stopWatch;
        private System.Action<TimeSpan> _action;

        public DisposableTimer(System.Action<TimeSpan> action)
        {
            _action = action;
            _stopWatch = System.Diagnostics.Stopwatch.StartNew();
        }

        protected virtual void Dispose(bool disposing)
        {
            _stopWatch.Stop();
            _action(_stopWatch.Elapsed);

            _stopWatch = null!;
            _action = null!;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Stays TimeSpan.Zero until a timer is disposed; with overlapping timers, the one disposed
    /// last wins.
    /// </summary>
    public TimeSpan LastRun { get; private set; }

    public IDisposable StartTimeMeasurement()
    {
        return new DisposableTimer(OnElapsed);
    }

    private void OnElapsed(TimeSpan timeSpan)
    {
        LastRun = timeSpan;
    }
}
