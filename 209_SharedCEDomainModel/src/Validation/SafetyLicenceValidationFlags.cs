/*
 * Holds two licence-shortfall errors and one over-licensing warning for a safety licence
 * assignment, with copying and value-based equality. Nothing here stops the warning being set
 * alongside either error; each flag is stored independently. Clone, Equals and GetHashCode each
 * cover the same three flags, so copies compare and hash like their source.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;

namespace Shared.CE.DomainModel.Validation;

/// <summary>
/// Single assignment validation flags, that are related to <see cref="Shared.Domain.Models.SafetyLicence.SafetyLicenceAssignment"/>'s validation.
/// </summary>
public sealed class SafetyLicenceValidationFlags : ValidationFlagsBase, ICloneable<SafetyLicenceValidationFlags>, IEquatable<SafetyLicenceValidationFlags>
{
    public bool NoSufficientExtendedLicenceError { get; set; }

    public bool NoSufficientAdvancedLicenceError { get; set; }

    /// <summary>
    /// Unlike the two fields above, this one is a warning, yet it counts for equality like the
    /// errors.
    /// </summary>
    public bool MoreThanSufficientLicenceWarning { get; set; }

    /// <summary>
    /// Creates a copy of the <see cref="SafetyLicenceValidationFlags"/>.
    /// </summary>
    /// <returns>A copy of this <see cref="SafetyLicenceValidationFlags"/>.</returns>
    public SafetyLicenceValidationFlags Clone()
    {
        return new SafetyLicenceValidationFlags
        {
            NoSufficientExtendedLicenceError = NoSufficientExtendedLicenceError,
            NoSufficientAdvancedLicenceError = NoSufficientAdvancedLicenceError,
            MoreThanSufficientLicenceWarning = MoreThanSufficientLicenceWarning
        };
    }

    public override bool Equals(object? obj)
    {
        // obj is typed object, so == here is reference equality and does not call back into
        // Equals.
        if (obj == this)
        {
            return true;
        }

        // The as cast turns null or a foreign type into null, which the typed Equals treats as
        // unequal.
        return Equals(obj as SafetyLicenceValidationFlags);
    }

    public bool Equals(SafetyLicenceValidationFlags? other)
    {
        // Equal only when all three flags match, including the warning.
        return other is not null &&
            NoSufficientExtendedLicenceError == other.NoSufficientExtendedLicenceError &&
            NoSufficientAdvancedLicenceError == other.NoSufficientAdvancedLicenceError &&
            MoreThanSufficientLicenceWarning == other.MoreThanSufficientLicenceWarning;
    }

    public override int GetHashCode()
    {
        // Hashes exactly the flags Equals compares, so equal instances hash alike within one
        // process.
        return HashCode.Combine(NoSufficientExtendedLicenceError, NoSufficientAdvancedLicenceError, MoreThanSufficientLicenceWarning);
    }
}
