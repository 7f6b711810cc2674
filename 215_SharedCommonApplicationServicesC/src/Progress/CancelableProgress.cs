/*
 * Extends Progress<T> with reporting that checks a token: Report drops the value once cancellation
 * is requested, and the other method throws OperationCanceledException. The IProgress<T> cast
 * reaches the base's explicit Report.
 */
using System;
using System.Threading;

namespace Shared.Common.ApplicationServices.Commons.Progress;

public class CancelableProgress<T> : System.Progress<T>
{
    public CancelableProgress() { }
    public CancelableProgress(Action<T> handler) : base(handler) { }
    public void Report(T value, CancellationToken cancelToken)
    {
        if (cancelToken.IsCancellationRequested) return;
        ((IProgress<T>)this).Report(value);
    }

    public void ReportOrThrowIfCancellationRequested(T value, CancellationToken cancelToken)
    {
        cancelToken.ThrowIfCancellationRequested();
        ((IProgress<T>)this).Report(value);
    }
}
