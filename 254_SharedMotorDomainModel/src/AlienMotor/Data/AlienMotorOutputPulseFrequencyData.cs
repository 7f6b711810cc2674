/*
 * Holds an optional pole count, pole pitch, rated frequency and minimum pulse frequency as
 * SZDouble values set once through init accessors. Clone copies the four into a new instance.
 * Equals checks reference identity, then type, then each value through Double.IsNullableEqual, and
 * stops at the first mismatch. GetHashCode combines the same four values.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.AlienMotor.Data;

public class AlienMotorOutputPulseFrequencyData : EqualityComparerBase<AlienMotorOutputPulseFrequencyData>, ICloneable<AlienMotorOutputPulseFrequencyData>
{
 /// <summary>
 /// Pole count is stored as SZDouble like the other values rather than as an integer, so Equals
 /// compares it through Double.IsNullableEqual as well.
 /// </summary>
 public SZDouble? PoleCount { get; init; }
 public SZDouble? PolePitch { get; init; }
 public SZDouble? RatedFrequency { get; init; }
 public SZDouble? MinimumPulseFrequency { get; init; }

 public AlienMotorOutputPulseFrequencyData Clone()
 {
  return new AlienMotorOutputPulseFrequencyData
  {
   PoleCount = PoleCount,
   PolePitch = PolePitch,
   RatedFrequency = RatedFrequency,
   MinimumPulseFrequency = MinimumPulseFrequency
  };
 }

 public override bool Equals(object? obj)
 {
  if (ReferenceEquals(this, obj)) return true;
  if (obj is not AlienMotorOutputPulseFrequencyData other) return false;
  if (!Double.IsNullableEqual(PoleCount, other.PoleCount)) return false;
  if (!Double.IsNullableEqual(PolePitch, other.PolePitch)) return false;
  if (!Double.IsNullableEqual(RatedFrequency, other.RatedFrequency)) return false;
  if (!Double.IsNullableEqual(MinimumPulseFrequency, other.MinimumPulseFrequency)) return false;
  return true;
 }

 public override int GetHashCode() => HashCode.Combine(PoleCount, PolePitch, RatedFrequency, MinimumPulseFrequency);
}
