using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Load.DomainServices.LoadCycle;

namespace Shared.Load.DomainServices.MotionProfile.Calculations;

/// <summary>
/// Shared walk over load segments. Time is the start time of the segment being handled and grows by
/// each segment's duration after it is handled.
/// </summary>
internal abstract class FunctionsCalculationBase
{
    protected List<LoadSegment> LoadSegments { get; }
    protected bool IsCalculated { get; set; }
    protected LoadSegment PrevSegment { get; set; }
    protected LoadSegment LastSegment { get; set; }
    protected LoadSection CurrentSection { get; set; }

    public double Time { get; protected set; }

    protected FunctionsCalculationBase(List<LoadSegment> loadSegments)
    {
        LoadSegments = loadSegments;
    }

    public void Calculate()
    {
        // Calculate runs at most once; a second call leaves Time and the defined functions
        // untouched.
        if (IsCalculated)
            return;

        foreach (var segment in LoadSegments)
        {
            HandleSegment(segment);

            Time += segment.Duration;
        }

        IsCalculated = true;
    }

    protected abstract void HandleSegment(LoadSegment currentSegment);

    protected bool ShouldCalculateSection(LoadSegment segment, double time)
    {
        // Time zero means the first segment, whose section the constructor already opened; it is
        // handled here only when it is also the last segment, so that its section gets defined.
        return time > 0 ? segment.IsStartOfSection || segment.Equals(LastSegment) : ReferenceEquals(segment, LastSegment);
    }

    protected ValueRange GetTimeRangeForSegment(LoadSegment segment, double time)
    {
        // A null segment yields a zero-length range at time; e.g. time 2 and duration 0.5 give [2,
        // 2.5].
        return new ValueRange(time, time + (segment?.Duration ?? 0));
    }

    protected bool IsLastSegmentWhatIsPartOfTheSection(LoadSegment currentSegment)
    {
        // At time zero the last segment is also the first, and the open section is already its
        // own.
        return (!currentSegment.IsStartOfSection || Time <= 0) && currentSegment.Equals(LastSegment);
    }

    protected bool IsLastSegmentWhatIsANewSection(LoadSegment currentSegment)
    {
        return currentSegment.IsStartOfSection && Time > 0 && currentSegment.Equals(LastSegment);
    }
}
