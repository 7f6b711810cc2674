/*
 * Records whether a configuration changed a motor value, along with the value before and after the
 * change. Equality compares both values as nullables through the significance compare library.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel;

public class MotorChangeByConfigInfo(bool isValueChangedByConfig, double? baseValue, double? changedValue) : EqualityComparerBase<MotorChangeByConfigInfo>, ICloneable<MotorChangeByConfigInfo>
{
    public bool IsValueChangedByConfig { get; } = isValueChangedByConfig;

    public double? BaseValue { get; } = baseValue;

    public double? ChangedValue { get; } = changedValue;

    /// <summary>
    /// Rejects null first, then short-cuts on reference identity, then requires exactly the same
    /// runtime type, so an instance of a derived type never equals a base instance.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj.GetType() != GetType())
        {
            return false;
        }

        if (obj is not MotorChangeByConfigInfo otherInfo)
        {
            return false;
        }

        if (IsValueChangedByConfig != otherInfo.IsValueChangedByConfig)
        {
            return false;
        }

        // IsNullableEqual handles the nullable values, which may be null on either side.
        if (!Double.IsNullableEqual(BaseValue, otherInfo.BaseValue))
        {
            return false;
        }

        if (!Double.IsNullableEqual(ChangedValue, otherInfo.ChangedValue))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    ///    Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    ///    A hash code for this instance
    /// </returns>
    public override int GetHashCode()
    {
        // Combines the raw values, while Equals compares the two doubles through IsNullableEqual.
        return HashCode.Combine(IsValueChangedByConfig, BaseValue, ChangedValue);
    }

    public MotorChangeByConfigInfo Clone()
    {
        return new MotorChangeByConfigInfo(IsValueChangedByConfig, BaseValue, ChangedValue);
    }
}
