/*
 * Pairs cross-control-unit flags and values in a class with its own deep Clone and its own value
 * equality. Clone gives the copy new Flags and Values objects. Equals and GetHashCode defer to the
 * members' own equality, so two instances match when both parts match.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.Validation
{
    public sealed class CrossControlUnitValidationData : ICloneable<CrossControlUnitValidationData>
    {
        /// <summary>
        /// Fills both parts, so a default-constructed instance has non-null Flags and Values.
        /// </summary>
        public CrossControlUnitValidationData()
        {
            Flags = new CrossControlUnitValidationFlags();
            Values = new CrossControlUnitValidationValues();
        }

        public CrossControlUnitValidationFlags Flags { get; init; }

        public CrossControlUnitValidationValues Values { get; init; }

        public CrossControlUnitValidationData Clone()
        {
            return new CrossControlUnitValidationData
            {
                Flags = Flags.CloneSafe(),
                Values = Values.CloneSafe(),
            };
        }

        public override bool Equals(object? obj)
            => Equals(obj as CrossControlUnitValidationData);

        public bool Equals(CrossControlUnitValidationData? other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // EqualityComparer.Default accepts null on either side, so two instances that both
            // have null Flags still compare equal on that part.
            return other is not null
                && EqualityComparer<CrossControlUnitValidationFlags>.Default.Equals(Flags, other.Flags)
                && EqualityComparer<CrossControlUnitValidationValues>.Default.Equals(Values, other.Values);
        }

        /// <summary>
        /// HashCode.Combine takes each member's own hash code, which keeps hashing in step with the
        /// members that Equals compares.
        /// </summary>
        public override int GetHashCode()
            => HashCode.Combine(Flags, Values);
    }
}
