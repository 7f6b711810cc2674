/*
 * Accumulates fractional progress percentages and reports them truncated to int. Each step throws
 * if cancellation was requested, then adds and caps at 100: three steps of 33.4 report 33, 66 and
 * 100. ReportReady sets 100 without throwing, and a null progress object is allowed.
 */
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;
using System.Threading;

namespace Shared.Common.ApplicationServices.Commons.Progress;

public class ProgressReporter
{
    private readonly CancelableProgress<int> _progress;
    private readonly CancellationToken _cancelToken;
    public double ActualProgress { get; private set; }

    public ProgressReporter(CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        ActualProgress = 0;
        _progress = progress;
        _cancelToken = cancelToken;
    }
    public void StepForwardBy(double stepWidth)
    {
        _cancelToken.ThrowIfCancellationRequested();
        ActualProgress += stepWidth;
        if (Compare.Double.IsGreaterOrEqual(ActualProgress, 100)) ActualProgress = 100;
        _progress?.Report((int)ActualProgress, _cancelToken);
    }
    public void ReportReady()
    {
        ActualProgress = 100;
        _progress?.Report((int)ActualProgress, _cancelToken);
    }
}
