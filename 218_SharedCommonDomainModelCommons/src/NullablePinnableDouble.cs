/*
 * Holds a nullable double together with its editing, pin-visibility, validity, bounds and
 * attained-value state, plus a Significance used as the comparison tolerance. The shorter
 * constructors each fill defaults and pass on to the full constructor, which assigns every
 * property. Equality compares Value within a tolerance set by the larger Significance of the two
 * instances, so the hash takes only whether Value is present. State round-trips through
 * ISerializable under fixed key names, and an explicit cast turns an instance into a
 * PinableDouble.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Siemens.Sizer.Significance;

using Compare = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons;

[Serializable]
public class NullablePinnableDouble : ICloneable<NullablePinnableDouble>, IEquatable<NullablePinnableDouble>, ISerializable
{
    public virtual double? Value { get; set; }
    public virtual double? AttainedValue { get; set; }
    public virtual bool IsAttainedValueAccepted { get; set; }
    public virtual double? MinValue { get; set; }
    public virtual double? MaxValue { get; set; }
    public virtual bool IsEditable { get; set; }
    public virtual bool IsPinVisible { get; set; }
    public virtual bool IsValid { get; set; }
    public virtual bool IsEdited { get; set; }
    /// <summary>
    /// Passed to Compare.IsEqual by ValueEquals; the chained constructors default it to 3, the
    /// parameterless one leaves it 0.
    /// </summary>
    public virtual byte Significance { get; set; }
    public virtual string Description { get; set; }
    public CalculationValidationProperty ValidationProperty { get; set; }

    /// <summary>
    /// Builds through the parameterless constructor and an object initializer, and gives the copy
    /// its own ValidationProperty via Clone rather than sharing the reference.
    /// </summary>
    public NullablePinnableDouble Clone()
    {
        return new()
        {
            Value = Value,
            AttainedValue = AttainedValue,
            IsAttainedValueAccepted = IsAttainedValueAccepted,
            MinValue = MinValue,
            MaxValue = MaxValue,
            IsEditable = IsEditable,
            IsPinVisible = IsPinVisible,
            IsValid = IsValid,
            IsEdited = IsEdited,
            Significance = Significance,

            ValidationProperty = ValidationProperty.Clone(),
        };
    }

    /// <summary>
    /// A value with its editable flag only; the pin is not shown.
    /// </summary>
    public NullablePinnableDouble(double? value, bool isEditable = false) : this(value, isEditable, false)
    {
    }

    /// <summary>
    /// Defaults to valid and not edited.
    /// </summary>
    public NullablePinnableDouble(double? value, bool isEditable, bool isPinVisible) : this(value, isEditable, isPinVisible, true, false)
    {
    }

    /// <summary>
    /// Defaults Significance to 3 and ValidationProperty to CalculationValidationProperty.Empty.
    /// </summary>
    public NullablePinnableDouble(double? value, bool isEditable, bool isPinVisible, bool isValid, bool isEdited) : this(value, isEditable, isPinVisible, isValid, isEdited, 3, CalculationValidationProperty.Empty)
    {
    }

    /// <summary>
    /// Uses double.MinValue and double.MaxValue as bounds, so the range spans every finite double;
    /// AttainedValue is null and not accepted.
    /// </summary>
    public NullablePinnableDouble(double? value, bool isEditable, bool isPinVisible, bool isValid, bool isEdited, byte significance, CalculationValidationProperty validationProperty) : this(value, isEditable, isPinVisible, isValid, isEdited, significance, validationProperty, double.MinValue, double.MaxValue, default, false)
    {
    }

    public NullablePinnableDouble(double? value, bool isEditable, bool isPinVisible, bool isValid, bool isEdited, byte significance, CalculationValidationProperty validationProperty, double? min, double? max) : this(value, isEditable, isPinVisible, isValid, isEdited, significance, validationProperty, min, max, default, false)
    {
    }

    /// <summary>
    /// Same wide bounds as above, but keeps the given attained value and its acceptance flag.
    /// </summary>
    public NullablePinnableDouble(double? value, bool isEditable, bool isPinVisible, bool isValid, bool isEdited, byte significance, CalculationValidationProperty validationProperty, double? attainedValue, bool isAttainedValueAccepted) : this(value, isEditable, isPinVisible, isValid, isEdited, significance, validationProperty, double.MinValue, double.MaxValue, attainedValue, isAttainedValueAccepted)
    {
    }

    public NullablePinnableDouble(double? value, bool isEditable, bool isPinVisible, bool isValid, bool isEdited, byte significance, CalculationValidationProperty validationProperty, double? min, double? max, double? attainedValue, bool isAttainedValueAccepted)
    {
        Value = value;
        AttainedValue = attainedValue;
        IsAttainedValueAccepted = isAttainedValueAccepted;
        MinValue = min;
        MaxValue = max;
        IsEditable = isEditable;
        IsPinVisible = isPinVisible;
        IsValid = isValid;
        IsEdited = isEdited;
        Significance = significance;
        ValidationProperty = validationProperty;
    }

    /// <summary>
    /// Reads the same eleven keys that GetObjectData writes; renaming a key on one side only breaks
    /// deserialization of data written by the other.
    /// </summary>
    public NullablePinnableDouble(SerializationInfo info, StreamingContext context)
    {
        Value = (double?)info.GetValue("Value", typeof(double?));
        AttainedValue = (double?)info.GetValue("AttainedValue", typeof(double?));
        IsAttainedValueAccepted = (bool)info.GetValue("IsAttainedValueAccepted", typeof(bool));
        MinValue = (double?)info.GetValue("MinValue", typeof(double?));
        MaxValue = (double?)info.GetValue("MaxValue", typeof(double?));
        IsEditable = (bool)info.GetValue("IsEditable", typeof(bool));
        IsPinVisible = (bool)info.GetValue("IsPinVisible", typeof(bool));
        IsValid = (bool)info.GetValue("IsValid", typeof(bool));
        IsEdited = (bool)info.GetValue("IsEdited", typeof(bool));
        Significance = (byte)info.GetValue("Significance", typeof(byte));
        ValidationProperty = (CalculationValidationProperty)info.GetValue("ValidationProperty", typeof(CalculationValidationProperty));
    }

    /// <summary>
    /// Leaves Value, AttainedValue and both bounds null, every flag false and Significance 0; only
    /// ValidationProperty gets a non-null default.
    /// </summary>
    public NullablePinnableDouble()
    {
        ValidationProperty = CalculationValidationProperty.Empty;
    }

    /// <summary>
    /// A null Value becomes double.NaN and a null AttainedValue becomes 0, since PinableDouble
    /// receives plain doubles.
    /// </summary>
    public static explicit operator PinableDouble(NullablePinnableDouble nullablePinnableDouble)
    {
        var value = nullablePinnableDouble.Value.GetValueOrDefault(double.NaN);
        var attainedValue = nullablePinnableDouble.AttainedValue.GetValueOrDefault();

        return new PinableDouble(value, nullablePinnableDouble.IsEditable, nullablePinnableDouble.IsPinVisible, nullablePinnableDouble.IsValid, nullablePinnableDouble.IsEdited, nullablePinnableDouble.Significance, nullablePinnableDouble.ValidationProperty, attainedValue, nullablePinnableDouble.IsAttainedValueAccepted);
    }

    /// <summary>
    /// Value is compared with tolerance, AttainedValue exactly, plus the five flags; MinValue,
    /// MaxValue, Description, ValidationProperty and Significance itself (other than as tolerance)
    /// do not decide equality.
    /// </summary>
    public bool Equals(NullablePinnableDouble other)
    {
        if (other is null) return false;

        // The class defines no == operator, so this is a reference check that skips the field
        // comparison.
        if (this == other) return true;

        if (ValueEquals(other) && AttainedValue.Equals(other.AttainedValue) && IsAttainedValueAccepted == other.IsAttainedValueAccepted && IsEditable == other.IsEditable && IsPinVisible == other.IsPinVisible && IsValid == other.IsValid && IsEdited == other.IsEdited) { return true; }
        return false;
    }

    /// <summary>
    /// other must not be null. When both values exist the tolerance comes from the larger
    /// Significance, e.g. 3 and 5 compare at 5; two nulls are equal, and a null against a number is
    /// not.
    /// </summary>
    public bool ValueEquals(NullablePinnableDouble other)
    {
        if (Value.HasValue && other.Value.HasValue) { return Compare.IsEqual(Value.Value, other.Value.Value, Math.Max(Significance, other.Significance)); }
        if (Value is null && other.Value is null) { return true; }
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;

        if (this == obj) return true;

        // Exact type match, so an instance of a derived class never equals a base instance even
        // with identical fields.
        if (obj.GetType() != GetType()) return false;

        return Equals((NullablePinnableDouble)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Value is hashed by presence only, since Equals compares it within the significance tolerance.
            var hashCode = Value.HasValue.GetHashCode();
            // Each step multiplies by 397 and XORs in the next field, in the same fields Equals
            // checks besides Value; a null AttainedValue contributes 0.
            hashCode = (hashCode * 397) ^ (AttainedValue?.GetHashCode() ?? 0);
            hashCode = (hashCode * 397) ^ IsAttainedValueAccepted.GetHashCode();
            hashCode = (hashCode * 397) ^ IsEditable.GetHashCode();
            hashCode = (hashCode * 397) ^ IsPinVisible.GetHashCode();
            hashCode = (hashCode * 397) ^ IsValid.GetHashCode();
            hashCode = (hashCode * 397) ^ IsEdited.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Writes all eleven properties except Description, each with an explicit type so nullable
    /// doubles keep their null.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info is null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        info.AddValue("Value", Value, typeof(double?));
        info.AddValue("AttainedValue", AttainedValue, typeof(double?));
        info.AddValue("IsAttainedValueAccepted", IsAttainedValueAccepted, typeof(bool));
        info.AddValue("MinValue", MinValue, typeof(double?));
        info.AddValue("MaxValue", MaxValue, typeof(double?));
        info.AddValue("IsEditable", IsEditable, typeof(bool));
        info.AddValue("IsPinVisible", IsPinVisible, typeof(bool));
        info.AddValue("IsValid", IsValid, typeof(bool));
        info.AddValue("IsEdited", IsEdited, typeof(bool));
        info.AddValue("Significance", Significance, typeof(byte));
        info.AddValue("ValidationProperty", ValidationProperty, typeof(CalculationValidationProperty));
    }

    /// <summary>
    /// Resets only Value; bounds, flags, Significance and the attained value stay as they were.
    /// </summary>
    public void Clear()
    {
        Value = null;
    }
}
