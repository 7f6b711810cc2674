/*
 * Carries two flags for coupled-drive configurations, one a warning and one an error, and gives
 * them copy and value-equality support. Clone, Equals and GetHashCode each cover both flags, so a
 * copy compares equal to its source and hashes the same.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;
using System;

namespace Shared.CE.DomainModel.Validation
{
    /// <summary>
    /// Coupled drives configurations validation flags.
    /// </summary>
    public sealed class CoupledDrivesValidationFlags : ValidationFlagsBase, ICloneable<CoupledDrivesValidationFlags>, IEquatable<CoupledDrivesValidationFlags>
    {
        public bool CoupledDrivesCountLimitWarning { get; set; }

        public bool GantryUnsupportedAxisTypeError { get; set; }
        /// <summary>
        /// Creates a copy of the <see cref="CoupledDrivesValidationFlags"/>.
        /// </summary>
        /// <returns>A copy of this <see cref="CoupledDrivesValidationFlags"/>.</returns>
        public CoupledDrivesValidationFlags Clone()
        {
            return new CoupledDrivesValidationFlags
            {
                CoupledDrivesCountLimitWarning = CoupledDrivesCountLimitWarning,
                GantryUnsupportedAxisTypeError = GantryUnsupportedAxisTypeError
            };
        }

        public override bool Equals(object? obj)
        {
            // The same reference short-circuits to true.
            if (ReferenceEquals(this, obj))
                return true;

            // A null obj or any other type becomes null through as, and compares unequal.
            return Equals(obj as CoupledDrivesValidationFlags);
        }

        public bool Equals(CoupledDrivesValidationFlags? other)
        {
            // Both flags must match: an instance with only the warning set differs from one with
            // only the error set.
            return other != null &&
                   CoupledDrivesCountLimitWarning == other.CoupledDrivesCountLimitWarning &&
                   GantryUnsupportedAxisTypeError == other.GantryUnsupportedAxisTypeError;
        }

        public override int GetHashCode()
        {
            // The per-process seed of HashCode makes this value valid only in memory.
            var hash = new HashCode();
            hash.Add(CoupledDrivesCountLimitWarning);
            hash.Add(GantryUnsupportedAxisTypeError);
            return hash.ToHashCode();
        }
    }
}
