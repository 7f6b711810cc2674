using System;
using System.Diagnostics;

using Shared.Common.DomainServices.Interfaces;

namespace Shared.Load.ApplicationServices.MotionProfile
{
    /// <summary>
    ///  This is an implementation of IProfiler. It is used to measure the time of a job.
    /// </summary>
    public class Profiler : IProfiler
    {
        /// <summary>
        ///  This is an implementation of IDisposable. It is used to measure the time of a job.
        /// </summary>
        public sealed class DisposableTimer : IDisposable
        {
            /// <summary>
            ///  This is the constructor of DisposableTimer. It starts the stopwatch and stores the action.
            /// </summary>
            /// <param name="action">
            ///  This is the action. It will be called when the stopwatch is stopped.
            /// </param>
            public DisposableTimer(Action<TimeSpan> action)
            {
                _action = action;
                _stopWatch = Stopwatch.StartNew();
            }

            /// <summary>
            ///  This is the implementation of IDisposable's Dispose method. It stops the stopwatch and calls the action.
            ///  It also releases all resources.
            /// </summary>
            public void Dispose()
            {
                // The null check makes a second Dispose a no-op, so the action runs at most once
                // and LastRun is not overwritten by a later call.
                if (_stopWatch != null)
                {
                    _stopWatch.Stop();
                    // The action is invoked before the stopwatch is cleared; if it throws, the
                    // stopwatch stays set and a later Dispose would stop and invoke again.
                    _action.Invoke(_stopWatch.Elapsed);
                    _stopWatch = null;
                }
                _action = null;
                // The class has no finalizer, so this call has no effect here; Dispose still
                // carries the whole cleanup.
                GC.SuppressFinalize(this);
            }

            // private fields
            private Stopwatch? _stopWatch;
            private Action<TimeSpan>? _action;
        }

        /// <summary>
        ///  The duration of the last measured run.
        /// </summary>
        public TimeSpan LastRun { get; private set; }

        /// <summary>
        ///  This method starts the time measurement. It returns a DisposableTimer.
        /// </summary>
        /// <returns>
        ///  The DisposableTimer.
        /// </returns>
        public IDisposable StartTimeMeasurement()
        {
            // Each call gets its own timer; with overlapping measurements, the last one disposed
            // decides LastRun.
            return new DisposableTimer(OnElapsed);
        }

    // private methods
        void OnElapsed(TimeSpan timeSpan)
        {
            // Only the latest duration is kept, and it stays at zero until a timer is disposed.
            LastRun = timeSpan;
        }
    }
}
