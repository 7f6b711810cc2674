/*
 * Represents one item's assignment to a control unit and gives it value equality over all its
 * properties. Subclasses supply Clone. IsAssignable is derived from two of the flags.
 * ControlUnitTypeQuotas pairs optional maximum counts with actual counts per module type, and sums
 * the two Nx counts.
 */
using JetBrains.Annotations;
using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.Assignment;

public abstract class ControlUnitAssignmentInfo : ICloneable<ControlUnitAssignmentInfo>
{
  public string AssignedItemId { get; set; } = string.Empty;
  public string AssignedItemName { get; set; } = string.Empty;
  public GroupingInfo GroupingInfo { get; set; }
  public bool IsAssignedToAnotherCu { get; set; }
  /// <summary>
  /// With the defaults (not assigned elsewhere, compatible) a fresh instance is assignable.
  /// Subclasses may override this rule.
  /// </summary>
  public virtual bool IsAssignable => !IsAssignedToAnotherCu && IsCompatibleWithCuGeneration;

  public bool IsCompatibleWithCuGeneration { get; set; } = true;
  public string ParentControlUnit { get; set; } = string.Empty;
  public bool IsReassignable { get; set; }
  public bool IsOutOfControlUnitScope { get; set; }
  public bool IsSeparatedCombi { get; set; }

  public string? OrderNumber { get; set; }

  /// <summary>
  /// Compares every stored property; the derived IsAssignable is not compared. The match is on the
  /// base type, so instances of different subclasses with equal base values are equal, and subclass
  /// fields are ignored.
  /// </summary>
  public override bool Equals(object? obj) =>
    obj is ControlUnitAssignmentInfo other &&
    AssignedItemId == other.AssignedItemId &&
    AssignedItemName == other.AssignedItemName &&
    EqualityComparer<GroupingInfo>.Default.Equals(GroupingInfo, other.GroupingInfo) &&
    IsAssignedToAnotherCu == other.IsAssignedToAnotherCu &&
    ParentControlUnit == other.ParentControlUnit &&
    IsReassignable == other.IsReassignable &&
    IsOutOfControlUnitScope == other.IsOutOfControlUnitScope &&
    IsSeparatedCombi == other.IsSeparatedCombi &&
    OrderNumber == other.OrderNumber &&
    IsCompatibleWithCuGeneration == other.IsCompatibleWithCuGeneration;

  /// <summary>
  /// Hashes the same ten properties that Equals compares, so equal instances get equal hash codes.
  /// The order of the adds differs from Equals, but only the set of values matters for that
  /// consistency.
  /// </summary>
  public override int GetHashCode()
  {
    var hashCode = new HashCode();
    hashCode.Add(AssignedItemId);
    hashCode.Add(AssignedItemName);
    hashCode.Add(GroupingInfo);
    hashCode.Add(IsAssignedToAnotherCu);
    hashCode.Add(ParentControlUnit);
    hashCode.Add(IsReassignable);
    hashCode.Add(IsOutOfControlUnitScope);
    hashCode.Add(IsSeparatedCombi);
    hashCode.Add(IsCompatibleWithCuGeneration);
    hashCode.Add(OrderNumber);
    return hashCode.ToHashCode();
  }
  public abstract ControlUnitAssignmentInfo Clone();
}

public class ControlUnitTypeQuotas
{
  [UsedImplicitly]
  public int? MaxCU3x0 { get; init; }
  [UsedImplicitly]
  public int? MaxNxModules { get; init; }
  [UsedImplicitly]
  public int? MaxNx15Modules { get; init; }
  [UsedImplicitly]
  public int? MaxNx10Modules { get; init; }

  [UsedImplicitly]
  public int NumberOfCU3x0 { get; init; }
  [UsedImplicitly]
  public int NumberOfNx10Modules { get; init; }
  [UsedImplicitly]
  public int NumberOfNx15Modules { get; init; }

  /// <summary>
  /// Derived, not stored: for example 2 Nx10 plus 3 Nx15 modules gives 5.
  /// </summary>
  [UsedImplicitly]
  public int NumberOfNxModules => NumberOfNx10Modules + NumberOfNx15Modules;
}
