/*
 * Holds four read-only double readings for one measurement point (maximum speed, gravity torque,
 * friction torque and a torque sum) and gives them value semantics. Equality checks all four
 * values with Compare.Double.IsEqual, the hash combines the same four values, and Clone builds a
 * new instance from them.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance;

namespace Shared.Common.DomainModel.Commons.Printing.MeasurementPoints
{
    public class MeasurementPoint : IEquatable<MeasurementPoint>, ICloneable<MeasurementPoint>
    {
        public double MaximumSpeed { get; }
        public double TorqueGravity { get; }
        public double TorqueFriction { get; }
        public double SumTorqueWithoutJMot { get; }
        public MeasurementPoint(double maximumSpeed, double torqueGravity, double torqueFriction, double sumTorqueWithoutJMot)
        {
            MaximumSpeed = maximumSpeed;
            TorqueGravity = torqueGravity;
            TorqueFriction = torqueFriction;
            SumTorqueWithoutJMot = sumTorqueWithoutJMot;
        }

        protected bool Equals(MeasurementPoint other)
        {
            // All four values must pass Compare.Double.IsEqual, and the first mismatch stops the
            // check.
            return Siemens.Sizer.Significance.Compare.Double.IsEqual(MaximumSpeed, other.MaximumSpeed) && Siemens.Sizer.Significance.Compare.Double.IsEqual(TorqueGravity, other.TorqueGravity) && Siemens.Sizer.Significance.Compare.Double.IsEqual(TorqueFriction, other.TorqueFriction) && Siemens.Sizer.Significance.Compare.Double.IsEqual(SumTorqueWithoutJMot, other.SumTorqueWithoutJMot);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so a derived instance never equals a plain
            // MeasurementPoint, even with identical values.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((MeasurementPoint)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(MaximumSpeed, TorqueGravity, TorqueFriction, SumTorqueWithoutJMot);
        }

        /// <summary>
        /// Because every field is a double, passing them back through the constructor gives a copy
        /// that shares nothing with this instance.
        /// </summary>
        public MeasurementPoint Clone() => new MeasurementPoint(MaximumSpeed, TorqueGravity, TorqueFriction, SumTorqueWithoutJMot);

        /// <summary>
        /// Explicit interface implementation that lets callers typed as IEquatable reach the
        /// protected comparison by forwarding to it.
        /// </summary>
        bool IEquatable<MeasurementPoint>.Equals(MeasurementPoint other)
        {
            return Equals(other);
        }
    }
}
