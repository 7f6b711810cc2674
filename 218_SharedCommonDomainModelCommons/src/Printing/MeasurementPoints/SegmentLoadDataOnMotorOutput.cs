/*
 * Holds the motor-side load data of one segment: start and end values for speed, acceleration and
 * several torques, plus duration, operating frequency, inertias, an acceleration type and a pause
 * type, all fixed at construction. Sixteen of the eighteen values are nullable, so a segment can
 * carry unset values. Clone passes every value back through the constructor. Equals compares the
 * values one by one through the Compare helpers and returns at the first mismatch. GetHashCode
 * combines all eighteen values with System.HashCode.
 */
using Compare = Siemens.Sizer.Significance.Compare;
// ReSharper disable InconsistentNaming

using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;

public class SegmentLoadDataOnMotorOutput : EqualityComparerBase<SegmentLoadDataOnMotorOutput>, ICloneable<SegmentLoadDataOnMotorOutput>
{
    public double? Duration { get; }
    public double? StartMaximumSpeed { get; }
    public double? EndMaximumSpeed { get; }
    public double? StartAcceleration { get; }
    public double? EndAcceleration { get; }
    public SZDouble? StartTorqueGravity { get; }
    public SZDouble? EndTorqueGravity { get; }
    public SZDouble? StartTorqueFriction { get; }
    public SZDouble? EndTorqueFriction { get; }
    public SZDouble? StartMechanicalTorque { get; }
    public SZDouble? EndMechanicalTorque { get; }
    public SZDouble? StartElectricalTorqueWithMotorInertia { get; }
    public SZDouble? EndElectricalTorqueWithMotorInertia { get; }
    public double? MotorOperatingFrequency { get; }
    public double? ExternalInertia { get; }
    public double? InternalInertia { get; }
    public long AccelerationType { get; }
    public PauseType PauseType { get; }

    /// <summary>
    /// Parameters run start-before-end for each quantity. The assignments below follow a different
    /// order, but each one goes to its matching property, so only this parameter order matters to
    /// callers such as Clone.
    /// </summary>
    public SegmentLoadDataOnMotorOutput(double? duration, double? startMaximumSpeed, double? endMaximumSpeed, double? startAcceleration, double? endAcceleration,
        SZDouble? startTorqueGravity, SZDouble? endTorqueGravity, SZDouble? startTorqueFriction, SZDouble? endTorqueFriction, SZDouble? startMechanicalTorque, SZDouble? endMechanicalTorque,
        SZDouble? startElectricalTorqueWithMotorInertia, SZDouble? endElectricalTorqueWithMotorInertia, double? motorOperatingFrequency, double? externalInertia,
        double? internalInertia, long accelerationType, PauseType pauseType)
    {
        this.Duration = duration;
        this.StartAcceleration = startAcceleration;
        this.EndAcceleration = endAcceleration;
        this.StartMaximumSpeed = startMaximumSpeed;
        this.EndMaximumSpeed = endMaximumSpeed;
        this.StartTorqueGravity = startTorqueGravity;
        this.EndTorqueGravity = endTorqueGravity;
        this.StartTorqueFriction = startTorqueFriction;
        this.EndTorqueFriction = endTorqueFriction;
        this.StartMechanicalTorque = startMechanicalTorque;
        this.EndMechanicalTorque = endMechanicalTorque;
        this.StartElectricalTorqueWithMotorInertia = startElectricalTorqueWithMotorInertia;
        this.EndElectricalTorqueWithMotorInertia = endElectricalTorqueWithMotorInertia;
        this.MotorOperatingFrequency = motorOperatingFrequency;
        this.ExternalInertia = externalInertia;
        this.InternalInertia = internalInertia;
        this.AccelerationType = accelerationType;
        this.PauseType = pauseType;
    }

    /// <summary>
    /// Arguments must follow the constructor's parameter order exactly. Many neighbouring
    /// parameters share a type, so swapping, for example, StartMaximumSpeed and EndMaximumSpeed
    /// would still compile and would yield a clone with the two speeds exchanged.
    /// </summary>
    public SegmentLoadDataOnMotorOutput Clone()
    {
        return new(this.Duration, this.StartMaximumSpeed, this.EndMaximumSpeed, this.StartAcceleration, this.EndAcceleration, this.StartTorqueGravity, this.EndTorqueGravity, this.StartTorqueFriction,
            this.EndTorqueFriction, this.StartMechanicalTorque, this.EndMechanicalTorque, this.StartElectricalTorqueWithMotorInertia, this.EndElectricalTorqueWithMotorInertia,
            this.MotorOperatingFrequency, this.ExternalInertia, this.InternalInertia, this.AccelerationType, this.PauseType);
    }

    public override bool Equals(object obj)
    {
        // When both references point to the same instance, the method returns true before any
        // value comparison.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Rejects null and objects of any other type; the pattern also binds other for the value
        // checks that follow.
        if (obj is not SegmentLoadDataOnMotorOutput other)
        {
            return false;
        }

        // Each double? and SZDouble? value is handed to Compare.Double.IsEqual, so how nulls and
        // nearly equal values compare is decided by that helper, not by this method.
        if (!Compare.Double.IsEqual(this.Duration, other.Duration))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.StartMaximumSpeed, other.StartMaximumSpeed))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.EndMaximumSpeed, other.EndMaximumSpeed))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.StartAcceleration, other.StartAcceleration))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.EndAcceleration, other.EndAcceleration))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.StartTorqueGravity, other.StartTorqueGravity))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.EndTorqueGravity, other.EndTorqueGravity))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.StartTorqueFriction, other.StartTorqueFriction))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.EndTorqueFriction, other.EndTorqueFriction))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.StartMechanicalTorque, other.StartMechanicalTorque))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.EndMechanicalTorque, other.EndMechanicalTorque))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.StartElectricalTorqueWithMotorInertia, other.StartElectricalTorqueWithMotorInertia))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.EndElectricalTorqueWithMotorInertia, other.EndElectricalTorqueWithMotorInertia))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.ExternalInertia, other.ExternalInertia))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.InternalInertia, other.InternalInertia))
        {
            return false;
        }

        // AccelerationType is a long and goes through Compare.Long instead of the == operator.
        if (!Compare.Long.IsEqual(this.AccelerationType, other.AccelerationType))
        {
            return false;
        }

        // PauseType is compared directly with the != operator, with no helper.
        if (this.PauseType != other.PauseType)
        {
            return false;
        }

        // MotorOperatingFrequency is compared last, although it is declared earlier. Once every
        // other value has matched, this comparison alone decides the result.
        return Compare.Double.IsEqual(this.MotorOperatingFrequency, other.MotorOperatingFrequency);
    }

    public override int GetHashCode()
    {
        // System.HashCode mixes values in the order they are added, so changing the Add order
        // changes the hash but leaves equality unaffected. Every value that Equals compares is
        // also added here, eighteen in all.
        var hashCode = new HashCode();
        hashCode.Add(this.Duration);
        hashCode.Add(this.StartMaximumSpeed);
        hashCode.Add(this.EndMaximumSpeed);
        hashCode.Add(this.StartAcceleration);
        hashCode.Add(this.EndAcceleration);
        hashCode.Add(this.StartTorqueGravity);
        hashCode.Add(this.EndTorqueGravity);
        hashCode.Add(this.StartTorqueFriction);
        hashCode.Add(this.EndTorqueFriction);
        hashCode.Add(this.StartMechanicalTorque);
        hashCode.Add(this.EndMechanicalTorque);
        hashCode.Add(this.StartElectricalTorqueWithMotorInertia);
        hashCode.Add(this.EndElectricalTorqueWithMotorInertia);
        hashCode.Add(this.MotorOperatingFrequency);
        hashCode.Add(this.ExternalInertia);
        hashCode.Add(this.InternalInertia);
        hashCode.Add(this.AccelerationType);
        hashCode.Add(this.PauseType);
        return hashCode.ToHashCode();
    }
}
