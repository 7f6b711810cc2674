/*
 * Mutable set of three flags for arrangement checks: a clearance position error, an invalid
 * installation error and a bridges pack count warning, on top of the shared flags base. Clone and
 * value equality both cover exactly these three flags.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;

namespace Shared.DCLink.DomainModel.Arrangement;

public sealed class ValidationFlags : ValidationFlagsBase, ICloneable<ValidationFlags>, IEquatable<ValidationFlags>
{
    public bool ClearancePositionError
    {
        get; set;
    }

    public bool InvalidInstallationError
    {
        get; set;
    }

    public bool BridgesPackCountWarning
    {
        get; set;
    }

    /// <summary>
    /// Builds a fresh instance and copies only the three flags declared here.
    /// </summary>
    public ValidationFlags Clone()
    {
        return new ValidationFlags
        {
            ClearancePositionError = ClearancePositionError,
            InvalidInstallationError = InvalidInstallationError,
            BridgesPackCountWarning = BridgesPackCountWarning
        };
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ValidationFlags);
    }

    public bool Equals(ValidationFlags? other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;

        return ClearancePositionError == other.ClearancePositionError &&
               InvalidInstallationError == other.InvalidInstallationError &&
               BridgesPackCountWarning == other.BridgesPackCountWarning;
    }

    /// <summary>
    /// All three properties are settable, so the hash changes whenever a flag changes.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(ClearancePositionError, InvalidInstallationError, BridgesPackCountWarning);
    }
}
