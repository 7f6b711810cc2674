/*
 * Mutable torque and rotational speed pair that the segment sort and reduce methods build and
 * return.
 */
using Shared.Motor.DomainModel.SortandReduceSegments;

namespace Shared.Motor.DomainServices.SortAndReduceSegments;

public class Segment : ISegment
{
    public double Torque { get; set; }
    public double RotationalSpeed { get; set; }
}
