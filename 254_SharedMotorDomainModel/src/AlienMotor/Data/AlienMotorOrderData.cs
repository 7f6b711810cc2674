/*
 * Holds ordering details (order number, short name, manufacturer and a nullable flag) with copy
 * and value equality. Clone copies all four into a new instance, Equals compares them after the
 * reference and type checks, and GetHashCode combines the same four.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.AlienMotor.Data;

public class AlienMotorOrderData : EqualityComparerBase<AlienMotorOrderData>, ICloneable<AlienMotorOrderData>
{
 public string? OrderNumber { get; init; }
 public string? ShortName { get; init; }
 public bool? IsSiemens { get; init; }
 public string? Manufacturer { get; init; }

 public AlienMotorOrderData Clone()
 {
  return new AlienMotorOrderData
  {
   OrderNumber = OrderNumber,
   ShortName = ShortName,
   IsSiemens = IsSiemens,
   Manufacturer = Manufacturer
  };
 }

 public override bool Equals(object? obj)
 {
  if (ReferenceEquals(this, obj)) return true;
  if (obj is not AlienMotorOrderData other) return false;
  // Static string.Equals compares ordinally and case-sensitively, and it returns true when both
  // values are null.
  if (!string.Equals(OrderNumber, other.OrderNumber)) return false;
  if (!string.Equals(ShortName, other.ShortName)) return false;
  // The lifted != on bool? treats two nulls as equal, and treats null as different from both true
  // and false.
  if (IsSiemens != other.IsSiemens) return false;
  if (!string.Equals(Manufacturer, other.Manufacturer)) return false;
  return true;
 }

 public override int GetHashCode() => HashCode.Combine(OrderNumber, ShortName, IsSiemens, Manufacturer);
}
