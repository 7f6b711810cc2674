/*
 * Exposes a segment as a read-only pair of torque and rotational speed.
 */
namespace Shared.Motor.DomainModel.SortandReduceSegments
{
    public interface ISegment
    {
        public double Torque { get; }

        public double RotationalSpeed { get; }
    }
}
