/*
 * Records the highest utilization found over a set of segments, the index of that segment and,
 * optionally, the segment itself, from which the torque and speed at that point are read.
 */
using Shared.Motor.DomainModel.SortandReduceSegments;
using System;

namespace Shared.Motor.DomainModel
{
    public struct Utilization
    {
        public Utilization(double? maxUtilization, int indexOfSegmentWithMaxUtilization, ISegment segmentOfMaxUtilization = null)
        {
            MaxUtilization = maxUtilization;
            IndexOfSegmentWithMaxUtilization = indexOfSegmentWithMaxUtilization;
            SegmentOfMaxUtilization = segmentOfMaxUtilization;
        }

        public double? MaxUtilization { get; set; }
        public ISegment? SegmentOfMaxUtilization { get; }
        public int IndexOfSegmentWithMaxUtilization { get; }
        public double? TorqueAtMaxUtilization 
        { 
            get
            {
                // Returns magnitudes only; for example, a segment torque of -12.5 gives 12.5. When
                // no segment was supplied, it gives 0 rather than null.
                return Math.Abs(SegmentOfMaxUtilization?.Torque ?? 0);
            }
        }
        public double? SpeedAtMaxUtilization
        {
            get
            {
                return Math.Abs(SegmentOfMaxUtilization?.RotationalSpeed ?? 0);
            }
        }
    }
}
