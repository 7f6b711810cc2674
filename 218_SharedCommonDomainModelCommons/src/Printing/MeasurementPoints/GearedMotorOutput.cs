using System;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;

/// <summary>
/// Geared motors may have measurement points at their output (after the gearbox)  where operational data can be determined.
/// This class holds all needed information for this point.
/// The measurement point for a geared motor can be directly at the output or at the input of the geared motor.
/// If the measurement point is at the input of the geared motor, the values will not be recalculated as they will be equal to the input values of the motor.
/// If the measurement point is at the output of the geared motor, the values must be recalculated by dividing by the gear ratio or by multiplication.
/// </summary>
public class GearedMotorOutput : MeasurementPoint, IEquatable<GearedMotorOutput>, ICloneable<GearedMotorOutput>
{
    /// <summary>
    /// Gets the moment of inertia (torque moment) of the driven mass over the gearbox at the output.
    /// </summary>
    public double MomentOfInertia { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="GearedMotorOutput" /> class.
    /// </summary>
    /// <param name="maximumSpeed"> The maximum speed. </param>
    /// <param name="staticTorqueGravity">  The static torque gravity. </param>
    /// <param name="staticTorqueFriction">  The static torque friction. </param>
    /// <param name="sumTorqueWithoutJMot">  The sum torque without torque moment of the motor itself J_mot. </param>
    /// <param name="momentOfInertia"> The moment of inertia (torque moment) of the driven mass over the gearbox at the output. </param>
    public GearedMotorOutput(double maximumSpeed, double staticTorqueGravity, double staticTorqueFriction, double sumTorqueWithoutJMot, double momentOfInertia)
        : base(maximumSpeed, staticTorqueGravity, staticTorqueFriction, sumTorqueWithoutJMot)
    {
        // Only MomentOfInertia is added here; the base holds speed and torque values and compares
        // them in its own Equals.
        MomentOfInertia = momentOfInertia;
    }

    /// <summary>
    /// Creates a clone of the current object instance.
    /// </summary>
    /// <returns> a clone of the current object instance </returns>
    public GearedMotorOutput Clone()
    {
        return new GearedMotorOutput(this.MaximumSpeed, this.TorqueGravity, this.TorqueFriction, this.SumTorqueWithoutJMot, this.MomentOfInertia);
    }

    /// <copydoc cref="M:System.Object.Equals"/>
    /// <remarks>
    /// This function override is necessary, so that the IEquatable.Equals method is called with the correct parameter. The parameter in the
    /// parent's Equals method is of type 'object', where otherwise the logic in IEquatable.Equals(GearedMotorOutput other) would not be
    /// called when call Equals() from a list comparision.
    /// </remarks>
    public override bool Equals(object obj)
    {
        // base.Equals runs first, and && short-circuits. The cast afterwards is only safe if the
        // base rejects null and other types. When obj is exactly MeasurementPoint this cast would
        // throw, unless the base also rejects it.
        return base.Equals(obj) && Equals((GearedMotorOutput)obj);
    }

    ///<inherit-dox/>
    bool IEquatable<GearedMotorOutput>.Equals(GearedMotorOutput other)
    {
        // Compares the base values first and then the protected Equals(GearedMotorOutput)
        // overload, which compares MomentOfInertia.
        return base.Equals(other) && Equals(other);
    }

    /// <summary>
    /// Checks if one GearedMotorOutput is equal to another.
    /// </summary>
    /// <param name="other">The other GearedMotorOutput that should be compared to this one.</param>
    /// <returns>true if both objects have equal values and false if not.</returns>
    protected bool Equals(GearedMotorOutput other)
    {
        // Tolerance-based comparison. GetHashCode uses the exact double, so values within
        // tolerance can be equal yet hash differently.
        return Double.IsEqual(MomentOfInertia, other.MomentOfInertia);
    }

    /// <summary>
    /// Serves as the default hash function.
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    /// <remarks>
    /// All values are used to calculate GearedMotorOutput hashcodes.
    /// </remarks>
    public override int GetHashCode()
    {
        // The 397 multiplier mixes the base hash before the XOR, so swapping the base hash and the
        // inertia hash does not give the same result. Multiplication binds before ^, and the
        // product wraps on overflow.
        return base.GetHashCode() * 397 ^ MomentOfInertia.GetHashCode();
    }
}
