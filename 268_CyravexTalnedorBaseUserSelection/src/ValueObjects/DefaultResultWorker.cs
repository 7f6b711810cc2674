/*
 * IResultWorker that runs nothing: RunWorkerAsync only sets IsBusy, CancelAsync only sets
 * CancellationPending, and this class never resets either flag.
 */
using System;
using System.ComponentModel;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects
{
    public class DefaultResultWorker : IResultWorker
    {
        public bool CancellationPending { get; set; }

        public bool IsBusy { get; private set; }

        public bool WorkerSupportsCancellation { get; set; }

        public void CancelAsync()
        {
            CancellationPending = true;
        }

        public void Dispose()
        {
        }

        public void RunWorkerAsync()
        {
            IsBusy = true;
        }

        /// <summary>
        /// Handlers added to DoWork or RunWorkerCompleted are discarded, so no subscriber is ever
        /// called.
        /// </summary>
        public event EventHandler<DoWorkEventArgs> DoWork
        {
            add { }
            remove { }
        }

        public event EventHandler<RunWorkerCompletedEventArgs> RunWorkerCompleted
        {
            add { }
            remove { }
        }
    }
}
