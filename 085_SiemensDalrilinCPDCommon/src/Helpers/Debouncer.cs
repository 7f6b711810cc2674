
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Siemens.Dalrilin.CPD.Common.Disposable;

using TimerCallback = System.Threading.TimerCallback;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    /// <summary>
    /// Collapses bursts of calls into one run of the last action, either on a System.Timers.Timer
    /// or on a timer from the given TimeProvider.
    /// </summary>
    public class Debouncer : DisposableBase
    {
        private readonly TimeProvider m_TimeProvider;

        // we need a cancellation token because we could be disposed waiting for a queue item to complete.
        // activating the cancel token is a signal to the queue item to cancel itself.
        private CancellationTokenSource m_CancellationTokenSource = new CancellationTokenSource();

        private System.Timers.Timer? m_Timer;
        private ITimer? m_TimerWithTimeProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="Debouncer"/> class.
        /// </summary>
        /// <param name="timeProvider">Timeprovider.</param>
        public Debouncer(TimeProvider? timeProvider = null)
        {
            // With no provider the system clock is used, so tests can pass a fake provider to
            // drive DebounceWithTimeProvider.
            this.m_TimeProvider = timeProvider ?? TimeProvider.System;
        }

        /// <summary>
        /// As long as this method is called within the specified interval, the
        /// last call of this method will be executed at the end of the interval.
        /// If the Action does not have time to complete, we stop executing and
        /// give the thread a signal to cancel.
        /// </summary>
        /// <param name="interval">In Miliseconds.</param>
        /// <param name="action">Action with cancellation token.</param>
        #pragma warning disable VSTHRD200
        public void Debounce(int interval, Action<CancellationToken> action)
        {
            // Each call stops the pending timer so that only the most recent action survives the
            // interval.
            this.m_Timer?.Stop();
            this.m_Timer = null;

            this.m_Timer = new System.Timers.Timer(interval);

            // Set the event handler for the timer
            this.m_Timer.Elapsed += (s, e) =>
            {
                // activate cancellation of the appendTask
                this.m_CancellationTokenSource.Cancel();
                // The old source is cancelled before it is replaced, so an action still running
                // from an earlier fire sees its token cancelled.
                this.m_CancellationTokenSource.Dispose();
                this.m_CancellationTokenSource = new CancellationTokenSource();

                // dont continue when disposed.
                if (this.m_Timer == null || !ReferenceEquals(this.m_Timer, s))
                {
                    // A null or different timer here means the timer was stopped, replaced or disposed after
                    // this event was queued, so the action is skipped.
                    return;
                }

                this.m_Timer?.Stop();
                this.m_Timer = null;

                // The action receives the token of the fresh source, which the next fire or
                // Dispose will cancel.
                action(this.m_CancellationTokenSource.Token);
            };

            this.m_Timer.Start();
        }

        /// <summary>
        /// Same contract as Debounce, but the interval is a TimeSpan and the timer comes from the
        /// TimeProvider.
        /// </summary>
        public void DebounceWithTimeProvider(TimeSpan interval, Action<CancellationToken> action)
        {
            this.m_TimerWithTimeProvider?.Dispose();
            this.m_TimerWithTimeProvider = null;

            ITimer? timer = null;
            TimerCallback callback = _ =>
            {
                if (this.m_CancellationTokenSource == null)
                {
                    return;
                }

                // activate cancellation of the appendTask
                this.m_CancellationTokenSource.Cancel();
                this.m_CancellationTokenSource.Dispose();
                this.m_CancellationTokenSource = new CancellationTokenSource();

                // dont continue when disposed or replaced.
                if (this.m_TimerWithTimeProvider == null || !ReferenceEquals(this.m_TimerWithTimeProvider, timer))
                {
                    return;
                }

                this.m_TimerWithTimeProvider?.Dispose();
                this.m_TimerWithTimeProvider = null;

                // The token stays valid until the next timer fires or the debouncer is disposed.
                action(this.m_CancellationTokenSource.Token);
            };

            // Due time delays the callback by the interval.
            // A period of TimeSpan.Zero makes the timer fire only once.
            this.m_TimerWithTimeProvider = timer = this.m_TimeProvider.CreateTimer(callback, null, interval, TimeSpan.Zero);
        }

        /// <summary>
        /// Timers are released before the token is cancelled, so no new fire starts after the last
        /// action is told to stop.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((IsDisposed == false) && disposing)
            {
                this.m_Timer?.Dispose();
                this.m_Timer = null;

                this.m_TimerWithTimeProvider?.Dispose();
                this.m_TimerWithTimeProvider = null;

                this.m_CancellationTokenSource?.Cancel();
                this.m_CancellationTokenSource?.Dispose();
                this.m_CancellationTokenSource = null;
            }

            base.Dispose(disposing);
        }
    }
}
