/*
 * Holds a run of load segments through its first segment, that segment's time range, and a total
 * range that grows as later ranges are merged into it.
 */
namespace Shared.Load.DomainServices.LoadCycle;

using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

public class LoadSection
{
    public LoadSegment FirstSegment { get; }

    public ValueRange FirstSegmentDuration { get; }

    public ValueRange Duration { get; }

    public LoadSection(LoadSegment firstSegment, ValueRange firstSegmentDuration)
    {
        this.FirstSegment = firstSegment;
        this.FirstSegmentDuration = firstSegmentDuration;
        this.Duration = firstSegmentDuration;
    }

    /// <summary>
    /// Changes Duration through ValueRange.Merge; the property itself is never reassigned.
    /// </summary>
    public void ExtendDuration(ValueRange duration)
    {
        this.Duration.Merge(duration);
    }
}
