/*
 * Wraps a BackgroundWorker behind IResultWorker. State and commands pass straight through to the
 * inner worker, while its DoWork and RunWorkerCompleted events are re-raised with this wrapper as
 * the sender. The forwarding handlers are attached in the constructor and detached in Dispose, so
 * after Dispose no work or completion reaches subscribers.
 */
using System;
using System.ComponentModel;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects
{
    public class ResultWorker : IResultWorker
    {
        private readonly BackgroundWorker _backgroundWorker;

        public ResultWorker()
        {
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.DoWork += OnDoWork;
            _backgroundWorker.RunWorkerCompleted += OnRunWorkerCompleted;
        }

        public bool CancellationPending => _backgroundWorker.CancellationPending;

        public bool IsBusy => _backgroundWorker.IsBusy;

        public bool WorkerSupportsCancellation
        {
            get { return _backgroundWorker.WorkerSupportsCancellation; }
            set { _backgroundWorker.WorkerSupportsCancellation = value; }
        }

        /// <summary>
        /// BackgroundWorker.CancelAsync throws InvalidOperationException unless
        /// WorkerSupportsCancellation was set to true first.
        /// </summary>
        public void CancelAsync()
        {
            _backgroundWorker?.CancelAsync();
        }

        public void Dispose()
        {
            if (_backgroundWorker == null)
            {
                return;
            }

            _backgroundWorker.DoWork -= OnDoWork;
            _backgroundWorker.RunWorkerCompleted -= OnRunWorkerCompleted;
        }

        private void OnDoWork(object sender, DoWorkEventArgs e) => DoWork?.Invoke(this, e);

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) => RunWorkerCompleted?.Invoke(this, e);

        /// <summary>
        /// BackgroundWorker throws InvalidOperationException if started while IsBusy is still true.
        /// </summary>
        public void RunWorkerAsync()
        {
            _backgroundWorker?.RunWorkerAsync();
        }

        public event EventHandler<DoWorkEventArgs> DoWork;

        public event EventHandler<RunWorkerCompletedEventArgs> RunWorkerCompleted;
    }
}
