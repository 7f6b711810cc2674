/*
 * Holds the motor-side values of a measurement point: four torque, frequency and inertia values on
 * top of the four values the MeasurementPoint base constructor takes. All values are read-only
 * after construction, and Clone builds a new instance from all eight of them. Equality and hashing
 * first defer to the base class and then cover the four values declared here.
 */
using Compare = Siemens.Sizer.Significance.Compare;
// ReSharper disable InconsistentNaming

using Siemens.Sizer.Significance;

namespace Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;

public class MotorOutput : MeasurementPoint, IEquatable<MotorOutput>, ICloneable<MotorOutput>
{
    public double ElectricalTorque { get; }
    public double OperatingFrequency { get; }
    public double ExternalInertia { get; }
    public double InternalInertia { get; }

    /// <summary>
    /// The first four arguments go unchanged to the base constructor; Clone passes values in this
    /// same parameter order, so any reordering here must be mirrored there.
    /// </summary>
    public MotorOutput(double maximumSpeed, double torqueGravity, double torqueFriction, double sumTorqueWithoutJMot, double electricalTorque, double operatingFrequency, double externalInertia, double internalInertia) : base(maximumSpeed, torqueGravity, torqueFriction, sumTorqueWithoutJMot)
    {
        this.ElectricalTorque = electricalTorque;
        this.OperatingFrequency = operatingFrequency;
        this.ExternalInertia = externalInertia;
        this.InternalInertia = internalInertia;
    }

    public MotorOutput Clone()
    {
        return new(MaximumSpeed, TorqueGravity, TorqueFriction, SumTorqueWithoutJMot, ElectricalTorque, OperatingFrequency, ExternalInertia, InternalInertia);
    }

    public override bool Equals(object obj)
    {
        // The && short-circuits, so the cast to MotorOutput runs only after the base comparison
        // has passed.
        return base.Equals(obj) && Equals((MotorOutput)obj);
    }

    /// <summary>
    /// Compares only the four values declared in this class; both callers pair it with base.Equals
    /// so that the inherited values are checked too.
    /// </summary>
    protected bool Equals(MotorOutput other)
    {
        return
            Compare.Double.IsEqual(ElectricalTorque, other.ElectricalTorque) &&
            Compare.Double.IsEqual(OperatingFrequency, other.OperatingFrequency) &&
            Compare.Double.IsEqual(ExternalInertia, other.ExternalInertia) &&
            Compare.Double.IsEqual(InternalInertia, other.InternalInertia);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = base.GetHashCode();
            // Each step multiplies the running hash by 397 and XORs in the next value. Unchecked
            // lets the product wrap: for example, a running hash of 10,000,000 times 397 gives
            // 3,970,000,000, which exceeds int.MaxValue and wraps instead of throwing.
            hashCode = (hashCode * 397) ^ ElectricalTorque.GetHashCode();
            hashCode = (hashCode * 397) ^ OperatingFrequency.GetHashCode();
            hashCode = (hashCode * 397) ^ ExternalInertia.GetHashCode();
            hashCode = (hashCode * 397) ^ InternalInertia.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// The explicit interface member compares the base values and then the protected overload, so
    /// IEquatable callers get the same tolerant comparison.
    /// </summary>
    bool IEquatable<MotorOutput>.Equals(MotorOutput other)
    {
        return base.Equals(other) && Equals(other);
    }
}
