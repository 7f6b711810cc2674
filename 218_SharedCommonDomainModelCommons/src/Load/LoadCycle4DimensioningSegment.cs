using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Diagnostics;
using Siemens.Sizer.Significance;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Shared.Common.DomainModel.Commons.Load;

/// <summary>
/// Used for Dimensioning.
/// </summary>
[Serializable]
[DebuggerDisplay("Speed: {AverageSpeed}, EffectiveTorque: {EffectiveTorque}, Acceleration: {AverageAcceleration}")]
public sealed class LoadCycle4DimensioningSegment : EqualityComparerBase<LoadCycle4DimensioningSegment>, ICloneable<LoadCycle4DimensioningSegment>, ISerializable, ILoadCycleSegment, ICloneable<ILoadCycleSegment>
{
    /// <summary>
    /// Gets or sets the average speed.
    /// </summary>
    /// <value>
    /// The average speed.
    /// </value>
    public double AverageSpeed { get; set; }
    /// <summary>
    /// Gets or sets the effective torque.
    /// </summary>
    /// <value>
    /// The effective torque.
    /// </value>
    public double EffectiveTorque { get; set; }
    /// <summary>
    /// Gets or sets the average rotational acceleration.
    /// </summary>
    /// <value>
    /// The average rotational acceleration.
    /// </value>
    public double AverageRotationalAcceleration { get; set; }
    /// <summary>
    /// Marks a segment in which the drive provides no torque; the ILoadCycleSegment view exposes it
    /// as IsWorkLoadOff.
    /// </summary>
    public bool IsTorqueOff { get; set; }

    public double AverageWorkSpeed => this.AverageSpeed;
    public double EffectiveWorkLoad => this.EffectiveTorque;
    public double AverageAcceleration => this.AverageRotationalAcceleration;
    public bool IsWorkLoadOff => this.IsTorqueOff;

    /// <summary>
    /// Json.NET binds by parameter name, and averageAcceleration fills
    /// AverageRotationalAcceleration, so JSON must use the parameter name for that value to load.
    /// </summary>
    [JsonConstructor]
    public LoadCycle4DimensioningSegment(double averageSpeed, double effectiveTorque, double averageAcceleration = 0, bool isTorqueOff = false)
    {
        AverageSpeed = averageSpeed;
        EffectiveTorque = effectiveTorque;
        AverageRotationalAcceleration = averageAcceleration;
        IsTorqueOff = isTorqueOff;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="LoadCycle4DimensioningSegment"/> class for serialization.
    /// </summary>
    /// <param name="info">The SerializationInfo.</param>
    /// <param name="context">The StreamingContext.</param>
    /// <remarks>This method is utilized to serialize object according to the .NET Framework.</remarks>
    private LoadCycle4DimensioningSegment(SerializationInfo info, StreamingContext context)
    {
        // Only stored entries are read, so values that are absent keep their defaults: zero, and
        // false for IsTorqueOff.
        foreach (SerializationEntry entry in info)
        {
            switch (entry.Name)
            {
                case nameof(AverageSpeed):
                    AverageSpeed = (double)info.GetValue(nameof(AverageSpeed), typeof(double));
                    break;
                case nameof(EffectiveTorque):
                    EffectiveTorque = (double)info.GetValue(nameof(EffectiveTorque), typeof(double));
                    break;
                case nameof(AverageRotationalAcceleration):
                    AverageRotationalAcceleration = (double)info.GetValue(nameof(AverageRotationalAcceleration), typeof(double));
                    break;
                case nameof(IsTorqueOff):
                    IsTorqueOff = (bool)info.GetValue(nameof(IsTorqueOff), typeof(bool));
                    break;
            }
        }
    }

    public LoadCycle4DimensioningSegment Clone()
    {
        return new LoadCycle4DimensioningSegment(AverageSpeed, EffectiveTorque, AverageRotationalAcceleration, IsTorqueOff);
    }
    /// <summary>
    /// Explicit implementation, so callers holding an ILoadCycleSegment get the same copy as the
    /// typed Clone.
    /// </summary>
    ILoadCycleSegment ICloneable<ILoadCycleSegment>.Clone()
    {
        return Clone();
    }

    public override bool Equals(object obj)
    {
        // Reference comparison on object, and a null obj fails the cast check below.
        if (this == obj)
        {
            return true;
        }
        LoadCycle4DimensioningSegment other = obj as LoadCycle4DimensioningSegment;
        if (other == null)
        {
            return false;
        }

        // Doubles are compared with the tolerance of Compare.Double, so GetHashCode leaves them
        // out.
        if (!Compare.Double.IsEqual(this.AverageSpeed, other.AverageSpeed))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.EffectiveTorque, other.EffectiveTorque))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.AverageRotationalAcceleration, other.AverageRotationalAcceleration))
        {
            return false;
        }

        if (this.IsTorqueOff != other.IsTorqueOff)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return IsTorqueOff.GetHashCode();
    }
    /// <summary>
    /// Populates a SerializationInfo with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The SerializationInfo to populate with data.</param> 
    /// <param name="context">The destination for this serialization.</param>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        // Names must stay in step with the case labels in the serialization constructor.
        info.AddValue(nameof(AverageSpeed), AverageSpeed, typeof(double));
        info.AddValue(nameof(EffectiveTorque), EffectiveTorque, typeof(double));
        info.AddValue(nameof(AverageRotationalAcceleration), AverageRotationalAcceleration, typeof(double));
        info.AddValue(nameof(IsTorqueOff), IsTorqueOff, typeof(bool));
    }
}
