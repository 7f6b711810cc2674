using System;
using System.Linq;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.UnitHandling;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;

/// <summary>
/// In case of drive solutions all values related to load data on motors must be stored so as to be displayed
/// together with those obtained from driving motors (geared motors) or measuring points of induction motors.
/// </summary>
public class LoadDataOnMotorOutput : EqualityComparerBase<LoadDataOnMotorOutput>, ICloneable<LoadDataOnMotorOutput>
{
    /// <summary>
    /// Minimum required speed operating speed in (rpm).
    /// </summary>
    public double? Speed { get; }

    /// <summary>
    /// Acceleration during operation in (rad/s²).
    /// </summary>
    public double? Acceleration { get; }

    /// <summary>
    /// Load torque caused by gravitational forces of the driven machine in (Nm).
    /// </summary>
    public SZDouble? GravitationalTorque { get; }

    /// <summary>
    /// Load torque caused by frictional forces of the driven machine in (Nm).
    /// </summary>
    public SZDouble? FrictionalTorque { get; }

    /// <summary>
    /// Load torque caused by mechanical forces of the driven machine in (Nm).
    /// </summary>
    public SZDouble? MechanicalTorque { get; }

    /// <summary>
    /// Electrical torque with inertia of the geared motor in (Nm).
    /// </summary>
    public SZDouble? ElectricalTorqueWithMotorInertia { get; }

    /// <summary>
    /// Motor operating frequency in (Hz).
    /// </summary>
    public double? MotorOperatingFrequency { get; }

    /// <summary>
    /// External inertia in (kgm²).
    /// </summary>
    public double? ExternalInertia { get; }

    /// <summary>
    /// Internal inertia of the motor in (kgm²).
    /// </summary>
    /// <remarks>Depending on motor internal inertia calculation model could be related to rotor inertia behavior or accelerating moment of inertia.</remarks>
    public double? InternalInertia { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadDataOnMotorOutput" /> class.
    /// </summary>
    /// <param name="speed">The speed.</param>
    /// <param name="acceleration">The acceleration.</param>
    /// <param name="gravitationalTorque">The gravitational torque.</param>
    /// <param name="frictionalTorque">The frictional torque.</param>
    /// <param name="mechanicalTorque">The mechanical torque.</param>
    /// <param name="electricalTorqueWithMotorInertia">The electrical torque with inertia (electrical torque summed with the acceeleration torque)</param>
    /// <param name="motorOperatingFrequency">The operating frequency.</param>
    /// <param name="externalInertia">The external inertia.</param>
    /// <param name="internalInertia">The internal inertia of the motor.</param>
    public LoadDataOnMotorOutput(double? speed, double? acceleration, SZDouble? gravitationalTorque, SZDouble? frictionalTorque, SZDouble? mechanicalTorque, SZDouble? electricalTorqueWithMotorInertia, double? motorOperatingFrequency, double? externalInertia, double? internalInertia)
    {
        Speed = speed;
        Acceleration = acceleration;
        GravitationalTorque = gravitationalTorque;
        FrictionalTorque = frictionalTorque;
        MechanicalTorque = mechanicalTorque;
        ElectricalTorqueWithMotorInertia = electricalTorqueWithMotorInertia;
        MotorOperatingFrequency = motorOperatingFrequency;
        ExternalInertia = externalInertia;
        InternalInertia = internalInertia;
    }

    /// <summary>
    /// Creates a clone of the current object instance.
    /// </summary>
    /// <returns> a clone of the current object instance.</returns>
    public LoadDataOnMotorOutput Clone()
    {
        return new LoadDataOnMotorOutput(this.Speed, this.Acceleration, this.GravitationalTorque, this.FrictionalTorque, this.MechanicalTorque, this.ElectricalTorqueWithMotorInertia, this.MotorOperatingFrequency, this.ExternalInertia, this.InternalInertia);
    }

    /// <summary>
    /// When comparing the required members of the object with another one, an delta-comparison is used as these structures are identical for ZDM and SET
    /// and the inaccuracy of the ZDM needs to be taken into account, e.O. exact comparison for ZDM resultsets
    /// </summary>
    public override bool Equals(object obj)
    {
        // Checking reference identity first saves the nine tolerance comparisons when an object is
        // compared with itself.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        LoadDataOnMotorOutput loadDataOnMotorOutputObj = obj as LoadDataOnMotorOutput;
        if (loadDataOnMotorOutputObj == null)
        {
            return false;
        }

        // Each value is compared with Double.IsEqual, which takes a tolerance into account. How it
        // treats two nulls, or one null, depends on that library.
        if (!Double.IsEqual(Speed, loadDataOnMotorOutputObj.Speed))
        {
            return false;
        }

        if (!Double.IsEqual(Acceleration, loadDataOnMotorOutputObj.Acceleration))
        {
            return false;
        }

        if (!Double.IsEqual(GravitationalTorque, loadDataOnMotorOutputObj.GravitationalTorque))
        {
            return false;
        }

        if (!Double.IsEqual(FrictionalTorque, loadDataOnMotorOutputObj.FrictionalTorque))
        {
            return false;
        }

        if (!Double.IsEqual(MechanicalTorque, loadDataOnMotorOutputObj.MechanicalTorque))
        {
            return false;
        }

        if (!Double.IsEqual(ElectricalTorqueWithMotorInertia, loadDataOnMotorOutputObj.ElectricalTorqueWithMotorInertia))
        {
            return false;
        }

        if (!Double.IsEqual(ExternalInertia, loadDataOnMotorOutputObj.ExternalInertia))
        {
            return false;
        }

        if (!Double.IsEqual(InternalInertia, loadDataOnMotorOutputObj.InternalInertia))
        {
            return false;
        }

        // The frequency is checked last even though it is stored earlier. The order matters only
        // for which comparison returns false first; the result is the same.
        if (!Double.IsEqual(MotorOperatingFrequency, loadDataOnMotorOutputObj.MotorOperatingFrequency))
        {
            return false;
        }

        return true;

    }

    ///<inherit-dox/>
    public override int GetHashCode()
    {
        // The hash uses exact values while Equals uses a tolerance. Objects that compare equal
        // within tolerance may therefore land in different hash buckets.
        HashCode hashCode = new HashCode();

        hashCode.Add(Speed);
        hashCode.Add(Acceleration);
        hashCode.Add(GravitationalTorque);
        hashCode.Add(FrictionalTorque);
        hashCode.Add(MechanicalTorque);
        hashCode.Add(ElectricalTorqueWithMotorInertia);
        hashCode.Add(MotorOperatingFrequency);
        hashCode.Add(ExternalInertia);
        hashCode.Add(InternalInertia);

        return hashCode.ToHashCode();
    }
}
