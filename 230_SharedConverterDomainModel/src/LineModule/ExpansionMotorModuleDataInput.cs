/*
 * Holds, for the two expansion slots, the motor module type, the DMM connected axis id and the
 * motor module order number as six read-only values fixed at construction. Callers can read a
 * slot's order number by CombiSlotType, copy the whole set with Clone, and compare or hash
 * instances by all six values, so Equals, GetHashCode and Clone have to list the same fields.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.LineModule;

public class ExpansionMotorModuleDataInput(
    MotorModuleType? expansion1MotorModuleType,
    MotorModuleType? expansion2MotorModuleType,
    string expansion1DmmConnectedAxisId,
    string expansion2DmmConnectedAxisId,
    string expansion1MotorModuleOrderNumber,
    string expansion2MotorModuleOrderNumber)
    : EqualityComparerBase<ExpansionMotorModuleDataInput>, ICloneable<ExpansionMotorModuleDataInput>
{
    /// <summary>
    /// Builds a new instance on every read, with both types null and all four strings empty; two
    /// such instances compare equal because every field matches.
    /// </summary>
    public static ExpansionMotorModuleDataInput Empty => new(null, null, string.Empty, string.Empty, string.Empty, string.Empty);

    public MotorModuleType? Expansion1MotorModuleType { get; } = expansion1MotorModuleType ;

    public MotorModuleType? Expansion2MotorModuleType { get; } = expansion2MotorModuleType;

    public string Expansion1DmmConnectedAxisId { get; } = expansion1DmmConnectedAxisId;

    public string Expansion2DmmConnectedAxisId { get; } = expansion2DmmConnectedAxisId;

    public string Expansion1MotorModuleOrderNumber { get; } = expansion1MotorModuleOrderNumber;

    public string Expansion2MotorModuleOrderNumber { get; } = expansion2MotorModuleOrderNumber;

    /// <summary>
    /// Only the two expansion slots map to a value. For example, Expansion2 returns
    /// Expansion2MotorModuleOrderNumber, while every other slot type yields string.Empty, which is
    /// the same result as an expansion slot whose order number was left empty.
    /// </summary>
    public string GetMotorModuleOrderNumberFromType(CombiSlotType type) => type switch
    {
        CombiSlotType.Expansion1 => Expansion1MotorModuleOrderNumber,
        CombiSlotType.Expansion2 => Expansion2MotorModuleOrderNumber,
        _ => string.Empty
    };

    public ExpansionMotorModuleDataInput Clone()
    {
        return new ExpansionMotorModuleDataInput(
            Expansion1MotorModuleType,
            Expansion2MotorModuleType,
            Expansion1DmmConnectedAxisId,
            Expansion2DmmConnectedAxisId,
            Expansion1MotorModuleOrderNumber,
            Expansion2MotorModuleOrderNumber);
    }

    /// <summary>
    /// Checks null, then identity, then type, then each field in declaration order, and stops at
    /// the first mismatch; strings compare ordinally and two nulls count as equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj is not ExpansionMotorModuleDataInput other)
        {
            return false;
        }

        if (!Expansion1MotorModuleType.ObjectsEqual(other.Expansion1MotorModuleType))
        {
            return false;
        }

        if (!Expansion2MotorModuleType.ObjectsEqual(other.Expansion2MotorModuleType))
        {
            return false;
        }

        if (!string.Equals(Expansion1DmmConnectedAxisId, other.Expansion1DmmConnectedAxisId))
        {
            return false;
        }

        if (!string.Equals(Expansion2DmmConnectedAxisId, other.Expansion2DmmConnectedAxisId))
        {
            return false;
        }

        if (!string.Equals(Expansion1MotorModuleOrderNumber, other.Expansion1MotorModuleOrderNumber))
        {
            return false;
        }

        if (!string.Equals(Expansion2MotorModuleOrderNumber, other.Expansion2MotorModuleOrderNumber))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Combines the same six fields that Equals compares; a field added to one belongs in the other
    /// and in Clone as well.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(
            Expansion1MotorModuleType,
            Expansion2MotorModuleType,
            Expansion1DmmConnectedAxisId,
            Expansion2DmmConnectedAxisId,
            Expansion1MotorModuleOrderNumber,
            Expansion2MotorModuleOrderNumber);
    }
}
