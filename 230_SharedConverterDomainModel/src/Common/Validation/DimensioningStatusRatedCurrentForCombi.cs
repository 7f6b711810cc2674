using Double = Siemens.Sizer.Significance.Compare.Double;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common.Validation;

/// <summary>
/// Not marked serializable, unlike the sibling status classes. Copies are made only through Clone.
/// </summary>
public sealed class DimensioningStatusRatedCurrentForCombi : EqualityComparerBase<DimensioningStatusRatedCurrentForCombi>, ICloneable<DimensioningStatusRatedCurrentForCombi>
{
    /// <summary>
    /// Actual rated current in A for operation in combination
    /// </summary>
    public required double? Actual { get; init; }

    /// <summary>
    /// Rated current limit in A for operation in combination
    /// </summary>
    public required double Limit { get; init; }

    /// <summary>
    /// Information about the rated current validation for operation in combination
    /// </summary>
    public required ValidationResult ValidationResult { get; init; }

    /// <summary>
    /// A shallow copy is enough here, because every member is a value type.
    /// </summary>
    public DimensioningStatusRatedCurrentForCombi Clone()
    {
        return new DimensioningStatusRatedCurrentForCombi
        {
            Actual = Actual,
            Limit = Limit,
            ValidationResult = ValidationResult,
        };
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj is not DimensioningStatusRatedCurrentForCombi other) 
            return false;
        // Uses Double.IsEqual instead of ==, so the comparison tolerance is whatever that helper
        // applies. GetHashCode hashes the exact doubles, so values that compare equal within
        // tolerance may still hash differently.
        if (!Double.IsEqual(Actual, other.Actual))
            return false;
        if (!Double.IsEqual(Limit, other.Limit))
            return false;
        if (ValidationResult != other.ValidationResult)
            return false;
        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Actual, Limit, ValidationResult);
    }
}
