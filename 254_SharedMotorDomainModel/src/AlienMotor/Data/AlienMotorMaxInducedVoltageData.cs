/*
 * Holds an optional rotary and an optional linear voltage constant, set once through init
 * accessors, with copy and value-equality behavior. Clone copies both into a new instance. Equals
 * compares them through Double.IsNullableEqual after the reference and type checks. GetHashCode
 * combines the same two.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.AlienMotor.Data;

public class AlienMotorMaxInducedVoltageData : EqualityComparerBase<AlienMotorMaxInducedVoltageData>, ICloneable<AlienMotorMaxInducedVoltageData>
{
 public SZDouble? VoltageConstantRotary { get; init; }
 public SZDouble? VoltageConstantLinear { get; init; }

 public AlienMotorMaxInducedVoltageData Clone()
 {
  return new AlienMotorMaxInducedVoltageData
  {
   VoltageConstantRotary = VoltageConstantRotary,
   VoltageConstantLinear = VoltageConstantLinear
  };
 }

 public override bool Equals(object? obj)
 {
  if (ReferenceEquals(this, obj)) return true;
  if (obj is not AlienMotorMaxInducedVoltageData other) return false;
  if (!Double.IsNullableEqual(VoltageConstantRotary, other.VoltageConstantRotary)) return false;
  if (!Double.IsNullableEqual(VoltageConstantLinear, other.VoltageConstantLinear)) return false;
  return true;
 }

 /// <summary>
 /// Both values go into HashCode.Combine, matching the two properties that Equals checks.
 /// </summary>
 public override int GetHashCode() => HashCode.Combine(VoltageConstantRotary, VoltageConstantLinear);
}
