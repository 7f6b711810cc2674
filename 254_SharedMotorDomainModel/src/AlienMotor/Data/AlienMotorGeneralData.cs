/*
 * Holds a set of optional motor ratings (power, current, resistance, torque, speed, efficiency,
 * force and velocity) as SZDouble values that are set once through init accessors. Clone builds a
 * new instance carrying all seventeen properties across. Equals compares the same seventeen
 * pairwise through Double.IsNullableEqual. GetHashCode feeds those seventeen into a HashCode
 * builder.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.AlienMotor.Data;

/// <summary>
/// Every rating is nullable, so a value that was never supplied stays null instead of defaulting to
/// zero.
/// </summary>
public class AlienMotorGeneralData : EqualityComparerBase<AlienMotorGeneralData>, ICloneable<AlienMotorGeneralData>
{
 public SZDouble? RatedPower { get; init; }
 public SZDouble? RatedCurrent { get; init; }
 public SZDouble? MaxCurrent { get; init; }
 public SZDouble? StallCurrent { get; init; }
 public SZDouble? StrandResistance { get; init; }
 public SZDouble? RatedTorque { get; init; }
 public SZDouble? MaxTorque { get; init; }
 public SZDouble? StaticTorque { get; init; }
 public SZDouble? RatedSpeed { get; init; }
 public SZDouble? MaxSpeed { get; init; }
 public SZDouble? Efficiency { get; init; }
 public SZDouble? RatedForce { get; init; }
 public SZDouble? MaxForce { get; init; }
 public SZDouble? ThermalStaticForce { get; init; }
 public SZDouble? VelocityAtFrated { get; init; }
 public SZDouble? VelocityAtFmax { get; init; }
 public SZDouble? MaxVelocity { get; init; }

 /// <summary>
 /// The properties are init-only, so the object initializer is where the copy sets them. A property
 /// added to the class must be added here too, or the clone will leave it null.
 /// </summary>
 public AlienMotorGeneralData Clone()
 {
  return new AlienMotorGeneralData
  {
   RatedPower = RatedPower,
   RatedCurrent = RatedCurrent,
   MaxCurrent = MaxCurrent,
   StallCurrent = StallCurrent,
   StrandResistance = StrandResistance,
   RatedTorque = RatedTorque,
   MaxTorque = MaxTorque,
   StaticTorque = StaticTorque,
   RatedSpeed = RatedSpeed,
   MaxSpeed = MaxSpeed,
   Efficiency = Efficiency,
   RatedForce = RatedForce,
   MaxForce = MaxForce,
   ThermalStaticForce = ThermalStaticForce,
   VelocityAtFrated = VelocityAtFrated,
   VelocityAtFmax = VelocityAtFmax,
   MaxVelocity = MaxVelocity
  };
 }

 public override bool Equals(object? obj)
 {
  // When both sides are the same reference, this returns true before any field is compared.
  if (ReferenceEquals(this, obj)) return true;
  // The type pattern rejects null and objects of any other type, and binds other for the field
  // checks.
  if (obj is not AlienMotorGeneralData other) return false;
  // Fields are checked in order, and the first mismatch returns false without looking at the rest.
  if (!Double.IsNullableEqual(RatedPower, other.RatedPower)) return false;
  if (!Double.IsNullableEqual(RatedCurrent, other.RatedCurrent)) return false;
  if (!Double.IsNullableEqual(MaxCurrent, other.MaxCurrent)) return false;
  if (!Double.IsNullableEqual(StallCurrent, other.StallCurrent)) return false;
  if (!Double.IsNullableEqual(StrandResistance, other.StrandResistance)) return false;
  if (!Double.IsNullableEqual(RatedTorque, other.RatedTorque)) return false;
  if (!Double.IsNullableEqual(MaxTorque, other.MaxTorque)) return false;
  if (!Double.IsNullableEqual(StaticTorque, other.StaticTorque)) return false;
  if (!Double.IsNullableEqual(RatedSpeed, other.RatedSpeed)) return false;
  if (!Double.IsNullableEqual(MaxSpeed, other.MaxSpeed)) return false;
  if (!Double.IsNullableEqual(Efficiency, other.Efficiency)) return false;
  if (!Double.IsNullableEqual(RatedForce, other.RatedForce)) return false;
  if (!Double.IsNullableEqual(MaxForce, other.MaxForce)) return false;
  if (!Double.IsNullableEqual(ThermalStaticForce, other.ThermalStaticForce)) return false;
  if (!Double.IsNullableEqual(VelocityAtFrated, other.VelocityAtFrated)) return false;
  if (!Double.IsNullableEqual(VelocityAtFmax, other.VelocityAtFmax)) return false;
  if (!Double.IsNullableEqual(MaxVelocity, other.MaxVelocity)) return false;
  return true;
 }

 public override int GetHashCode()
 {
  // HashCode.Combine takes at most eight values, so the seventeen properties are added one at a
  // time to a HashCode builder instead.
  var hash = new HashCode();
  // Every property compared in Equals is added here as well, so a change to one list needs the
  // same change in the other.
  hash.Add(RatedPower);
  hash.Add(RatedCurrent);
  hash.Add(MaxCurrent);
  hash.Add(StallCurrent);
  hash.Add(StrandResistance);
  hash.Add(RatedTorque);
  hash.Add(MaxTorque);
  hash.Add(StaticTorque);
  hash.Add(RatedSpeed);
  hash.Add(MaxSpeed);
  hash.Add(Efficiency);
  hash.Add(RatedForce);
  hash.Add(MaxForce);
  hash.Add(ThermalStaticForce);
  hash.Add(VelocityAtFrated);
  hash.Add(VelocityAtFmax);
  hash.Add(MaxVelocity);
  return hash.ToHashCode();
 }
}
