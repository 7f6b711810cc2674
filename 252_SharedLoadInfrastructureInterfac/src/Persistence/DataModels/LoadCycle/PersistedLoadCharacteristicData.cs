/*
 * Holds the stored form of a load characteristic: speed, torque and power fields that each carry a
 * value, flags and bounds, plus a list of extra load points and selection settings. Every bounded
 * field starts with a null value, Significance 3 and its own outer range, next to a nested
 * ValidationProperty range. The record replaces the synthesized Equals, GetHashCode and ToString
 * with hand-written ones that handle the point list through SequenceEqualSafe and
 * GetEnumerableHashCode. All three walk the same fourteen members in the same order, so a new
 * member must be added to each.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Shared.Common.DomainModel;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;

public sealed record PersistedLoadCharacteristicData
{
    #region

    /// <summary>
    /// The outer range and the ValidationProperty range are both 0 to 60,000 here, with no pin
    /// shown.
    /// </summary>
    public PersistedNullablePinnableDouble MinLoadSpeed { get; init; } = new()
    {
        Value = null,
        IsEditable = true,
        IsPinVisible = false,
        IsValid = true,
        IsEdited = false,
        Significance = 3,

        MinValue = 0,
        MaxValue = 60_000,
        ValidationProperty = new() { MinValue = 0, MaxValue = 60_000 }
    };

    /// <summary>
    /// The outer lower bound is 0.012 while ValidationProperty starts at 0, so the two ranges
    /// differ at the bottom. MaxLoadSpeed uses 0.012 for both.
    /// </summary>
    public PersistedNullablePinnableDouble CornerLoadSpeed { get; init; } = new()
    {
        Value = null,
        IsEditable = true,
        IsPinVisible = false,
        IsValid = true,
        IsEdited = false,
        Significance = 3,

        MinValue = 0.012,
        MaxValue = 60_000,
        ValidationProperty = new() { MinValue = 0, MaxValue = 60_000 }
    };

    public PersistedNullablePinnableDouble MaxLoadSpeed { get; init; } = new()
    {
        Value = null,
        IsEditable = true,
        IsPinVisible = false,
        IsValid = true,
        IsEdited = false,
        Significance = 3,

        MinValue = 0.012,
        MaxValue = 60_000,
        ValidationProperty = new() { MinValue = 0.012, MaxValue = 60_000 }
    };

    /// <summary>
    /// This is the first field with a visible pin. Its range tops out at 999,999.9 rather than the
    /// 60,000 used for speeds.
    /// </summary>
    public PersistedNullablePinnableDouble BaseLoadTorque { get; init; } = new()
    {
        Value = null,
        IsEditable = true,
        IsPinVisible = true,
        IsValid = true,
        IsEdited = false,
        Significance = 3,

        MinValue = 0,
        MaxValue = 999_999.9,
        ValidationProperty = new() { MinValue = 0, MaxValue = 999_999.9 }
    };

    /// <summary>
    /// This field and the next are not editable but keep a visible pin. The outer minimum of
    /// 0.0000001 excludes zero, while ValidationProperty still admits 0.
    /// </summary>
    public PersistedNullablePinnableDouble OverloadTorqueAtCornerLoadSpeed { get; init; } = new()
    {
        Value = null,
        IsEditable = false,
        IsPinVisible = true,
        IsValid = true,
        IsEdited = false,
        Significance = 3,

        MinValue = 0.0000001,
        MaxValue = 999_999.9,
        ValidationProperty = new() { MinValue = 0, MaxValue = 999_999.9 }
    };

    public PersistedNullablePinnableDouble OverloadTorqueAtMaxLoadSpeed { get; init; } = new()
    {
        Value = null,
        IsEditable = false,
        IsPinVisible = true,
        IsValid = true,
        IsEdited = false,
        Significance = 3,

        MinValue = 0.0000001,
        MaxValue = 999_999.9,
        ValidationProperty = new() { MinValue = 0, MaxValue = 999_999.9 }
    };

    /// <summary>
    /// Unlike the two torque fields above, both overload power fields are editable. Their outer and
    /// validation maxima are both 9999.
    /// </summary>
    public PersistedNullablePinnableDouble OverloadPowerAtCornerLoadSpeed { get; init; } = new()
    {
        Value = null,
        IsEditable = true,
        IsPinVisible = true,
        IsValid = true,
        IsEdited = false,
        Significance = 3,

        MinValue = 0.0000001,
        MaxValue = 9999,
        ValidationProperty = new() { MinValue = 0, MaxValue = 9999 }
    };

    public PersistedNullablePinnableDouble OverloadPowerAtMaxLoadSpeed { get; init; } = new()
    {
        Value = null,
        IsEditable = true,
        IsPinVisible = true,
        IsValid = true,
        IsEdited = false,
        Significance = 3,

        MinValue = 0.0000001,
        MaxValue = 9999,
        ValidationProperty = new() { MinValue = 0, MaxValue = 9999 }
    };

    /// <summary>
    /// The list starts empty. A `with` copy of the record reuses the same list reference, so
    /// changes to its items show in both copies.
    /// </summary>
    public List<PersistedAdditionalLoadPoint> AdditionalLoadPoints { get; init; } = [];

    /// <summary>
    /// There is no initializer, so this holds the enum's default value until it is set.
    /// </summary>
    public PersistedInputType LoadCharacteristicInputType { get; init; }

    public PersistedNullablePinnableDouble BaseLoadPower { get; init; } = new()
    {
        Value = null,
        IsEditable = true,
        IsPinVisible = true,
        IsValid = true,
        IsEdited = false,
        Significance = 3,

        MinValue = 0,
        MaxValue = 9999,
        ValidationProperty = new() { MinValue = 0, MaxValue = 9999 }
    };

    public bool IsValid { get; init; } = true;

    /// <summary>
    /// When not set, this defaults to ConstantTorque.
    /// </summary>
    public PersistedCharacteristicType CharacteristicType { get; init; } = PersistedCharacteristicType.ConstantTorque;

    public bool IsSimpleSelection { get; init; }

    #endregion

    #region

    /// <summary>
    /// The record is sealed, so this skips the EqualityContract type check that synthesized record
    /// equality performs.
    /// </summary>
    public bool Equals(PersistedLoadCharacteristicData? other)
    {
        if (other is null)
        {
            return false;
        }

        // Returns true at once when both sides are the same instance, skipping the
        // member-by-member comparison.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The && chain stops at the first mismatch. The list is compared through SequenceEqualSafe
        // rather than by reference, and the enums and bools are compared with ==.
        return MinLoadSpeed.Equals(other.MinLoadSpeed)
            && CornerLoadSpeed.Equals(other.CornerLoadSpeed)
            && MaxLoadSpeed.Equals(other.MaxLoadSpeed)
            && BaseLoadTorque.Equals(other.BaseLoadTorque)
            && OverloadTorqueAtCornerLoadSpeed.Equals(other.OverloadTorqueAtCornerLoadSpeed)
            && OverloadTorqueAtMaxLoadSpeed.Equals(other.OverloadTorqueAtMaxLoadSpeed)
            && OverloadPowerAtCornerLoadSpeed.Equals(other.OverloadPowerAtCornerLoadSpeed)
            && OverloadPowerAtMaxLoadSpeed.Equals(other.OverloadPowerAtMaxLoadSpeed)
            && AdditionalLoadPoints.SequenceEqualSafe(other.AdditionalLoadPoints)
            && LoadCharacteristicInputType == other.LoadCharacteristicInputType
            && BaseLoadPower.Equals(other.BaseLoadPower)
            && IsValid == other.IsValid
            && CharacteristicType == other.CharacteristicType
            && IsSimpleSelection == other.IsSimpleSelection;
    }

    /// <summary>
    /// This must agree with Equals: it feeds the same fourteen members into HashCode. The list is
    /// added through GetEnumerableHashCode rather than as the list object.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(MinLoadSpeed);
        hashCode.Add(CornerLoadSpeed);
        hashCode.Add(MaxLoadSpeed);
        hashCode.Add(BaseLoadTorque);
        hashCode.Add(OverloadTorqueAtCornerLoadSpeed);
        hashCode.Add(OverloadTorqueAtMaxLoadSpeed);
        hashCode.Add(OverloadPowerAtCornerLoadSpeed);
        hashCode.Add(OverloadPowerAtMaxLoadSpeed);
        hashCode.Add(AdditionalLoadPoints.GetEnumerableHashCode());
        hashCode.Add(LoadCharacteristicInputType);
        hashCode.Add(BaseLoadPower);
        hashCode.Add(IsValid);
        hashCode.Add(CharacteristicType);
        hashCode.Add(IsSimpleSelection);

        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Reproduces the record text format, e.g. "PersistedLoadCharacteristicData { MinLoadSpeed = …,
    /// … }".
    /// </summary>
    public override string ToString()
    {
        var sb = new StringBuilder();
        sb.Append(nameof(PersistedLoadCharacteristicData));
        sb.Append(" { ");

        // PrintMembers always returns true, so a space is always written before the closing brace.
        if (PrintMembers(sb))
        {
            sb.Append(' ');
        }

        sb.Append('}');

        return sb.ToString();
    }

    /// <summary>
    /// Guards against deep recursion when nested members print themselves, throwing
    /// InsufficientExecutionStackException instead of overflowing the stack.
    /// </summary>
    private bool PrintMembers(StringBuilder builder)
    {
        RuntimeHelpers.EnsureSufficientExecutionStack();

        builder.Append("MinLoadSpeed = ");
        builder.Append(MinLoadSpeed);

        builder.Append(", CornerLoadSpeed = ");
        builder.Append(CornerLoadSpeed);

        builder.Append(", MaxLoadSpeed = ");
        builder.Append(MaxLoadSpeed);

        builder.Append(", BaseLoadTorque = ");
        builder.Append(BaseLoadTorque);

        builder.Append(", OverloadTorqueAtCornerLoadSpeed = ");
        builder.Append(OverloadTorqueAtCornerLoadSpeed);

        builder.Append(", OverloadTorqueAtMaxLoadSpeed = ");
        builder.Append(OverloadTorqueAtMaxLoadSpeed);

        builder.Append(", OverloadPowerAtCornerLoadSpeed = ");
        builder.Append(OverloadPowerAtCornerLoadSpeed);

        builder.Append(", OverloadPowerAtMaxLoadSpeed = ");
        builder.Append(OverloadPowerAtMaxLoadSpeed);

        builder.Append(", AdditionalLoadPoints = ");
        // Append(object) uses List<T>.ToString, which writes the list's type name, not its
        // elements.
        builder.Append(AdditionalLoadPoints);

        builder.Append(", LoadCharacteristicInputType = ");
        builder.Append(LoadCharacteristicInputType.ToString());

        builder.Append(", BaseLoadPower = ");
        builder.Append(BaseLoadPower);

        builder.Append(", IsValid = ");
        builder.Append(IsValid.ToString());

        builder.Append(", CharacteristicType = ");
        builder.Append(CharacteristicType.ToString());

        builder.Append(", IsSimpleSelection = ");
        builder.Append(IsSimpleSelection.ToString());

        return true;
    }

    #endregion
}
