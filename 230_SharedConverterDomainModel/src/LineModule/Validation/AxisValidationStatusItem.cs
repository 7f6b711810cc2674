/*
 * Records the result of validating one axis: its slot, axis id, three ValidationResult checks and
 * an optional motor module dimensioning status. The class serializes through ISerializable with
 * one entry per property, keyed by property name, so the names written in GetObjectData must match
 * the names read by the deserialization constructor. Equality compares every property, while
 * ordering looks only at the slot type.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Validation;
using System.Runtime.Serialization;

namespace Shared.Converter.DomainModel.LineModule.Validation;

/// <summary>
/// Validation status for axes
/// </summary>
[Serializable]
public class AxisValidationStatusItem : EqualityComparerBase<AxisValidationStatusItem>, ISerializable, IEquatable<AxisValidationStatusItem>, IComparable<AxisValidationStatusItem>
{
    /// <summary>
    /// Slot type for the axis
    /// </summary>
    public CombiSlotType SlotType { get; init; }

    /// <summary>
    /// ID of the axis 
    /// </summary>
    public string? AxisId { get; init; }

    /// <summary>
    /// Validation for the limitation of the rated current of the combined motor and converter
    /// </summary>
    public ValidationResult RatedCurrentLimitValidation { get; init; }

    /// <summary>
    /// Validation for the type of construction
    /// </summary>
    public ValidationResult TypeOfConstructionValidation { get; init; }

    /// <summary>
    /// Validation for the combination of motor and converter
    /// </summary>
    public ValidationResult MotorConverterCombinationValidation { get; init; }

    /// <summary>
    /// Potentially new selected Motormodule (when type of construction was not valid)
    /// </summary>
    public DimensioningStatus? MotorModuleDimensioningStatus { get; init; }

    public AxisValidationStatusItem() { }

    /// <summary>
    /// Entries are matched by name, so a missing entry keeps its default and unknown names are
    /// skipped. A null stored enum falls back to CombiSlotType.UNKNOWN or
    /// ValidationResult.NotValidated.
    /// </summary>
    public AxisValidationStatusItem(SerializationInfo info, StreamingContext context)
    {
        var entryEnum = info.GetEnumerator();
        while (entryEnum.MoveNext())
        {
            var entry = entryEnum.Current;
            switch (entry.Name)
            {
                case nameof(SlotType):
                    // A stored null is replaced by CombiSlotType.UNKNOWN before the cast, because
                    // unboxing null to an enum throws a NullReferenceException.
                    SlotType = (CombiSlotType)(info.GetValue(nameof(SlotType), typeof(CombiSlotType)) ?? CombiSlotType.UNKNOWN);
                    break;
                case nameof(AxisId):
                    // A null stored id stays null; the string cast accepts it.
                    AxisId = (string)info.GetValue(nameof(AxisId), typeof(string));
                    break;
                case nameof(RatedCurrentLimitValidation):
                    // A stored null falls back to ValidationResult.Unknown, and the two validation
                    // results below use the same fallback.
                    RatedCurrentLimitValidation = (ValidationResult)(info.GetValue(nameof(RatedCurrentLimitValidation), typeof(ValidationResult)) ??
                        ValidationResult.Unknown);
                    break;
                case nameof(TypeOfConstructionValidation):
                    TypeOfConstructionValidation = (ValidationResult)(info.GetValue(nameof(TypeOfConstructionValidation), typeof(ValidationResult)) ??
                        ValidationResult.Unknown);
                    break;
                case nameof(MotorConverterCombinationValidation):
                    MotorConverterCombinationValidation = (ValidationResult)(info.GetValue(nameof(MotorConverterCombinationValidation), typeof(ValidationResult)) ??
                        ValidationResult.Unknown);
                    break;
                case nameof(MotorModuleDimensioningStatus):
                    // No fallback is applied here, unlike the enum entries above.
                    MotorModuleDimensioningStatus = (DimensioningStatus)info.GetValue(nameof(MotorModuleDimensioningStatus), typeof(DimensioningStatus));
                    break;

            }
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info is null) throw new ArgumentNullException(nameof(info), "serialization info is null");

        // Each enum is written with its declared type, so the deserialization constructor can
        // request that same type back.
        info.AddValue(nameof(SlotType), SlotType, typeof(CombiSlotType));
        info.AddValue(nameof(AxisId), AxisId, typeof(string));
        info.AddValue(nameof(RatedCurrentLimitValidation), RatedCurrentLimitValidation, typeof(ValidationResult));
        info.AddValue(nameof(TypeOfConstructionValidation), TypeOfConstructionValidation, typeof(ValidationResult));
        info.AddValue(nameof(MotorConverterCombinationValidation), MotorConverterCombinationValidation, typeof(ValidationResult));
        // The optional status is written even when it is null, so this entry is always present for
        // the reader.
        info.AddValue(nameof(MotorModuleDimensioningStatus), MotorModuleDimensioningStatus, typeof(DimensioningStatus));
    }

    public bool Equals(AxisValidationStatusItem? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        // AxisId uses ordinal string equality, so ids that differ only in case are unequal; the
        // status is compared through ObjectsEqual.
        return SlotType.Equals(other.SlotType) &&
               string.Equals(AxisId, other.AxisId) &&
               RatedCurrentLimitValidation == other.RatedCurrentLimitValidation &&
               TypeOfConstructionValidation == other.TypeOfConstructionValidation &&
               MotorConverterCombinationValidation == other.MotorConverterCombinationValidation &&
               MotorModuleDimensioningStatus.ObjectsEqual(other.MotorModuleDimensioningStatus);
    }

    /// <summary>
    /// Once two items are unequal, only SlotType decides their order. Example: two items in the
    /// same slot whose RatedCurrentLimitValidation values differ fail Equals, yet
    /// SlotType.CompareTo still returns 0, so they sort as equal.
    /// </summary>
    public int CompareTo(AxisValidationStatusItem? other)
    {
        // A null other sorts first, so this item compares as greater.
        if (other is null) return 1;
        if (Equals(other)) return 0;
        return SlotType.CompareTo(other.SlotType); //SlotTypes are unique in axis validation
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as AxisValidationStatusItem);
    }

    /// <summary>
    /// Combines the same six properties that Equals compares.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine<CombiSlotType, string?, ValidationResult, ValidationResult, ValidationResult, DimensioningStatus?>(SlotType, AxisId, RatedCurrentLimitValidation, TypeOfConstructionValidation, MotorConverterCombinationValidation, MotorModuleDimensioningStatus);
}
