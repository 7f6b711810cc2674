/*
 * Holds six boolean flags set by the group drive limits validation and gives them value semantics.
 * `Clone` makes a memberwise copy, and `Equals` and `GetHashCode` both read all six flags, so
 * instances with the same flags compare and hash alike. A flag added to this class must be added
 * to both methods to keep them consistent.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;

namespace Shared.Axis.DomainModel.GroupDrive;

/// <summary>
/// Flags the group drive limits validation pipes set; each public property is stored under its own name.
/// </summary>
public sealed class GroupDriveLimitsValidationFlags : ValidationFlagsBase, ICloneable<GroupDriveLimitsValidationFlags>, IEquatable<GroupDriveLimitsValidationFlags>
{
    public bool GroupDriveValidationAgainstPortfolioSettingsError { get; set; }

    public bool MaxParallelMotorsIsWarningOnlyError { get; set; }

    public bool MaxParallelMotorsServoHigherWarning { get; set; }

    public bool MaxParallelMotorsServoEqualsWarning { get; set; }

    public bool MaxParallelMotorsVectorWarning { get; set; }

    public bool MaxParallelMotorsUfWarning { get; set; }

    /// <summary>
    /// `MemberwiseClone` copies every field, including those declared in `ValidationFlagsBase`. The
    /// six flags here are plain booleans, so the copy shares no mutable state from this class.
    /// </summary>
    public GroupDriveLimitsValidationFlags Clone() => (GroupDriveLimitsValidationFlags)MemberwiseClone();

    public override bool Equals(object? obj) => Equals(obj as GroupDriveLimitsValidationFlags);

    /// <summary>
    /// Equality rests on these six flags, compared one by one; any null other is unequal.
    /// </summary>
    public bool Equals(GroupDriveLimitsValidationFlags? other)
    {
        return other is not null &&
               GroupDriveValidationAgainstPortfolioSettingsError == other.GroupDriveValidationAgainstPortfolioSettingsError &&
               MaxParallelMotorsIsWarningOnlyError == other.MaxParallelMotorsIsWarningOnlyError &&
               MaxParallelMotorsServoHigherWarning == other.MaxParallelMotorsServoHigherWarning &&
               MaxParallelMotorsServoEqualsWarning == other.MaxParallelMotorsServoEqualsWarning &&
               MaxParallelMotorsVectorWarning == other.MaxParallelMotorsVectorWarning &&
               MaxParallelMotorsUfWarning == other.MaxParallelMotorsUfWarning;
    }

    /// <summary>
    /// Combines the same six flags that `Equals` compares, so equal instances always hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(GroupDriveValidationAgainstPortfolioSettingsError, MaxParallelMotorsIsWarningOnlyError,
        MaxParallelMotorsServoHigherWarning, MaxParallelMotorsServoEqualsWarning, MaxParallelMotorsVectorWarning, MaxParallelMotorsUfWarning);
}
