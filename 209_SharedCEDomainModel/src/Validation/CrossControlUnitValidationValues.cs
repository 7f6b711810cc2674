/*
 * Holds the ids of separated combinations for cross-control-unit validation. Equals compares by
 * content, so two instances with the same id sequence are equal. Clone builds a fresh array of the
 * ids, so the copy does not share the source's sequence object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.Validation
{
    public sealed class CrossControlUnitValidationValues : ICloneable<CrossControlUnitValidationValues>
    {
        public CrossControlUnitValidationValues()
        {
            // An empty array rather than null gives a new instance a sequence that Clone, Equals
            // and GetHashCode can read.
            SeparatedCombiIds = Array.Empty<string>();
        }

        public IEnumerable<string> SeparatedCombiIds { get; set; }

        public CrossControlUnitValidationValues Clone()
        {
            return new CrossControlUnitValidationValues
            {
                SeparatedCombiIds = SeparatedCombiIds
                    .CloneEnumerable(x => (string?)x?.Clone())
                    ?.ToArray(),
            };
        }

        public override bool Equals(object? obj)
            => Equals(obj as CrossControlUnitValidationValues);

        /// <summary>
        /// The same reference returns true at once. A null other is unequal, and so is an object of
        /// another type passed through Equals(object). Otherwise the result is the sequence
        /// comparison of the ids.
        /// </summary>
        public bool Equals(CrossControlUnitValidationValues? other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other is not null && SeparatedCombiIds.SequenceEqualSafe(other.SeparatedCombiIds);
        }

        /// <summary>
        /// Combining the single sequence hash ties hashing to the one member that Equals compares.
        /// </summary>
        public override int GetHashCode()
            => HashCode.Combine(SeparatedCombiIds.GetEnumerableHashCode());
    }
}
