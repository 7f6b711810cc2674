using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common.Validation;

/// <summary>
/// Shows the type of construction status for the device status of the converter
/// </summary>
public sealed class DimensioningStatusTypeOfConstruction : EqualityComparerBase<DimensioningStatusTypeOfConstruction>, ICloneable<DimensioningStatusTypeOfConstruction>
{
    /// <summary>
    /// Actual type for construction
    /// </summary>
    public required TypeOfConstruction Actual { get; init; }

    /// <summary>
    /// Type for construction limit
    /// </summary>
    public required IEnumerable<TypeOfConstruction> Limit { get; init; }

    /// <summary>
    /// Information about the type of construction validation
    /// </summary>
    public required ValidationResult ValidationResult { get; init; }

    /// <summary>
    /// Limit is copied by reference, so the clone and the original share the same enumerable.
    /// </summary>
    public DimensioningStatusTypeOfConstruction Clone()
    {
        return new DimensioningStatusTypeOfConstruction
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
        if (obj is not DimensioningStatusTypeOfConstruction other) 
            return false;
        if (Actual != other.Actual) 
            return false;
        // Limit is compared with element order ignored. For example, {A, B} equals {B, A}.
        if (!Limit.SequenceEqualsSafeOrderNoMatters(other.Limit))
            return false;
        if (ValidationResult != other.ValidationResult) 
            return false;
        return true;
    }

    public override int GetHashCode()
    {
        // The hash must also ignore order for Equals to stay consistent. This relies on
        // GetEnumerableHashCode being independent of element order.
        return HashCode.Combine(Actual, Limit.GetEnumerableHashCode(), ValidationResult);
    }
}
