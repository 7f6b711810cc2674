/*
 * Contract for a disposable background worker mirroring System.ComponentModel.BackgroundWorker:
 * handlers attach to DoWork and RunWorkerCompleted, RunWorkerAsync starts the work, and
 * CancelAsync requests cancellation.
 */
using System.ComponentModel;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

public interface IResultWorker : IDisposable
{
    bool CancellationPending { get; }
    bool IsBusy { get; }

    bool WorkerSupportsCancellation { get; set; }

    event EventHandler<DoWorkEventArgs> DoWork;

    event EventHandler<RunWorkerCompletedEventArgs> RunWorkerCompleted;

    /// <summary>
    ///     <para>Requests cancellation of a pending background operation.</para>
    /// </summary>
    void CancelAsync();


    void RunWorkerAsync();
}
