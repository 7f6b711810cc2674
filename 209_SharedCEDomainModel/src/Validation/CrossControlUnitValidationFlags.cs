/*
 * Holds three error flags about combinations that span control units, with a flag-by-flag copy and
 * value-based equality. Clone, Equals and GetHashCode cover the same three properties, so a clone
 * equals its source and lands in the same hash bucket.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;

namespace Shared.CE.DomainModel.Validation;

/// <summary>
/// Single assignment validation flags for the cross-CU concerns.
/// </summary>
public sealed class CrossControlUnitValidationFlags : ValidationFlagsBase, ICloneable<CrossControlUnitValidationFlags>, IEquatable<CrossControlUnitValidationFlags>
{
    public bool CombiSeparatedError { get; set; }

    public bool Combi828DMomoSeparatedError { get; set; }

    public bool CombiMixedOtherAxesWith828DError { get; set; }

    /// <summary>
    /// Creates a copy of the <see cref="CrossControlUnitValidationFlags"/>.
    /// </summary>
    /// <returns>A copy of this <see cref="CrossControlUnitValidationFlags"/>.</returns>
    public CrossControlUnitValidationFlags Clone()
    {
        // Each flag is a bool copied by value, so the clone shares no state with the original.
        return new CrossControlUnitValidationFlags
        {
            CombiSeparatedError = CombiSeparatedError,
            Combi828DMomoSeparatedError = Combi828DMomoSeparatedError,
            CombiMixedOtherAxesWith828DError = CombiMixedOtherAxesWith828DError
        };
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // A null obj or a different type casts to null, and the typed Equals returns false for it.
        return Equals(obj as CrossControlUnitValidationFlags);
    }

    public bool Equals(CrossControlUnitValidationFlags? other)
    {
        // All three flags must agree. For example, instances differing only in CombiSeparatedError
        // are unequal.
        return other is not null &&
            CombiSeparatedError == other.CombiSeparatedError &&
            Combi828DMomoSeparatedError == other.Combi828DMomoSeparatedError &&
            CombiMixedOtherAxesWith828DError == other.CombiMixedOtherAxesWith828DError;
    }

    public override int GetHashCode()
    {
        // Combines the same three flags Equals checks, keeping equal instances at equal hashes;
        // the seed varies per process.
        return HashCode.Combine(CombiSeparatedError, Combi828DMomoSeparatedError, CombiMixedOtherAxesWith828DError);
    }

}
