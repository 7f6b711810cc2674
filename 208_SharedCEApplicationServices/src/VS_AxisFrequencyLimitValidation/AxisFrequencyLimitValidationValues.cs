/*
 * Holds the actual pulse frequency, cycle clock and output frequency of an axis, together with
 * their limits, as one immutable, serializable value. Equals compares the doubles through
 * Compare.Double.IsEqual and the int output frequency with ==. GetObjectData writes each property
 * under its own name, and the private constructor reads the same seven names back, so the two must
 * change together. Clone passes the current values to the public constructor.
 */
#nullable enable
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;

/// <summary>
/// Marks the type for runtime serialization; with ISerializable the work goes through GetObjectData
/// and the private constructor instead of the default field-by-field copy.
/// </summary>
[Serializable]
public sealed class AxisFrequencyLimitValidationValues(double? actualPulseFrequency, 
                                                       double? pulseFrequencyMaxLimit, 
                                                       double  actualCycleClock, 
                                                       int? actualOutputFrequency, 
                                                       double? cycleClockMinLimit, 
                                                       double? cycleClockMaxLimit, 
                                                       double? outputFrequencyLimit 
                                                      ) 
    : ICloneable<AxisFrequencyLimitValidationValues>, IEquatable<AxisFrequencyLimitValidationValues>, ISerializable
{
    public double? ActualPulseFrequency { get; } = actualPulseFrequency;
    
    public double? PulseFrequencyMaxLimit { get; } = pulseFrequencyMaxLimit;

    /// <summary>
    /// ActualCycleClock is the only value that cannot be null; the other doubles and the output
    /// frequency are nullable.
    /// </summary>
    public double ActualCycleClock { get; } = actualCycleClock;

    public int? ActualOutputFrequency { get; } = actualOutputFrequency;

    public double? CycleClockMinLimit { get; } = cycleClockMinLimit;

    public double? CycleClockMaxLimit { get; } = cycleClockMaxLimit;

    public double? OutputFrequencyLimit { get; } = outputFrequencyLimit;
    
    /// <summary>
    /// Rebuilds an instance from the SerializationInfo written by GetObjectData. Each nullable
    /// value that was stored as null comes back as null, and the cycle clock is unboxed to a plain
    /// double.
    /// </summary>
    private AxisFrequencyLimitValidationValues(SerializationInfo info, StreamingContext context):
        this(
             actualPulseFrequency: (double?)info.GetValue(nameof(ActualPulseFrequency), typeof(double?)),
             pulseFrequencyMaxLimit: (double?)info.GetValue(nameof(PulseFrequencyMaxLimit), typeof(double?)),
             actualCycleClock: (double)info.GetValue(nameof(ActualCycleClock), typeof(double))!,
             actualOutputFrequency: (int?)info.GetValue(nameof(ActualOutputFrequency), typeof(int?)),
             cycleClockMinLimit: (double?)info.GetValue(nameof(CycleClockMinLimit), typeof(double?)),
             cycleClockMaxLimit: (double?)info.GetValue(nameof(CycleClockMaxLimit), typeof(double?)),
             outputFrequencyLimit: (double?)info.GetValue(nameof(OutputFrequencyLimit), typeof(double?))
            )
    {}

    /// <summary>
    /// Every value is an immutable value type, so the copy holds equal values without sharing any
    /// state with the original.
    /// </summary>
    public AxisFrequencyLimitValidationValues Clone()
    {
        return new AxisFrequencyLimitValidationValues(
                                                      ActualPulseFrequency,
                                                      PulseFrequencyMaxLimit,
                                                      ActualCycleClock,
                                                      ActualOutputFrequency,
                                                      CycleClockMinLimit,
                                                      CycleClockMaxLimit,
                                                      OutputFrequencyLimit
                                                     );
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as AxisFrequencyLimitValidationValues);
    }

    public bool Equals(AxisFrequencyLimitValidationValues? other)
    {
        if (ReferenceEquals(this, other)) return true;

        // Null is unequal. The doubles go through Compare.Double.IsEqual, while
        // ActualOutputFrequency uses lifted ==, which counts two nulls as equal and a null against
        // a number as unequal; for example, null against 50 gives false.
        return other is not null &&
               Compare.Double.IsEqual(ActualPulseFrequency, other.ActualPulseFrequency) &&
               Compare.Double.IsEqual(PulseFrequencyMaxLimit, other.PulseFrequencyMaxLimit) &&
               Compare.Double.IsEqual(ActualCycleClock, other.ActualCycleClock) &&
               ActualOutputFrequency == other.ActualOutputFrequency &&
               Compare.Double.IsEqual(CycleClockMinLimit, other.CycleClockMinLimit) &&
               Compare.Double.IsEqual(CycleClockMaxLimit, other.CycleClockMaxLimit) &&
               Compare.Double.IsEqual(OutputFrequencyLimit, other.OutputFrequencyLimit);
    }
    
    public override int GetHashCode()
    {
        // Each of the seven values is added in property order.
        HashCode hashCode = new HashCode();
        hashCode.Add(ActualPulseFrequency);
        hashCode.Add(PulseFrequencyMaxLimit);
        hashCode.Add(ActualCycleClock);
        hashCode.Add(ActualOutputFrequency);
        hashCode.Add(CycleClockMinLimit);
        hashCode.Add(CycleClockMaxLimit);
        hashCode.Add(OutputFrequencyLimit);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Called by the serializer to write each value. The keys come from nameof, so renaming a
    /// property changes its stored key, and the private constructor reads by those same keys.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }
        // Each value is stored with its declared type, so nullable entries can hold null and the
        // casts in the private constructor match what was written.
        info.AddValue(nameof(ActualPulseFrequency), ActualPulseFrequency, typeof(double?));
        info.AddValue(nameof(PulseFrequencyMaxLimit), PulseFrequencyMaxLimit, typeof(double?));
        info.AddValue(nameof(ActualCycleClock), ActualCycleClock, typeof(double));
        info.AddValue(nameof(ActualOutputFrequency), ActualOutputFrequency, typeof(int?));
        info.AddValue(nameof(CycleClockMinLimit), CycleClockMinLimit, typeof(double?));
        info.AddValue(nameof(CycleClockMaxLimit), CycleClockMaxLimit, typeof(double?));
        info.AddValue(nameof(OutputFrequencyLimit), OutputFrequencyLimit, typeof(double?));
    }
    
}
