/*
 * Holds the coupled-drive count, its limit and the ids of gantry axes with an axis-type error.
 * Equals compares these by content, so two result sets with the same values are equal. Clone
 * copies the ids into a new array, so a copy never shares the source's sequence object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.Validation
{
    public sealed class CoupledDrivesValidationValues : ICloneable<CoupledDrivesValidationValues>
    {
        public CoupledDrivesValidationValues()
        {
            // Starting with an empty array instead of null gives a new instance a sequence that
            // Clone, Equals and GetHashCode can read.
            AxisTypeErrorGantryAxisIds = Array.Empty<string>();
        }

        public int CoupledDrivesCount { get; set; }

        public int CoupledDrivesCountLimit { get; set; }

        public IEnumerable<string> AxisTypeErrorGantryAxisIds { get; set; }

        public CoupledDrivesValidationValues Clone()
        {
            return new CoupledDrivesValidationValues
            {
                CoupledDrivesCount = CoupledDrivesCount,
                CoupledDrivesCountLimit = CoupledDrivesCountLimit,
                AxisTypeErrorGantryAxisIds = AxisTypeErrorGantryAxisIds
                    .CloneEnumerable(x => (string?)x?.Clone())
                    ?.ToArray(),
            };
        }

        public override bool Equals(object? obj)
            => Equals(obj as CoupledDrivesValidationValues);

        public bool Equals(CoupledDrivesValidationValues? other)
        {
            // The same reference returns true before any member is read. Otherwise a null other is
            // unequal, and the count, the limit and the ids must all match. For example, count 2
            // with limit 4 against count 2 with limit 5 fails at the limit, before the ids are
            // compared.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other is not null
                && (CoupledDrivesCount == other.CoupledDrivesCount)
                && (CoupledDrivesCountLimit == other.CoupledDrivesCountLimit)
                && AxisTypeErrorGantryAxisIds.SequenceEqualSafe(other.AxisTypeErrorGantryAxisIds);
        }

        /// <summary>
        /// Hashes the same three members that Equals compares.
        /// </summary>
        public override int GetHashCode()
            => HashCode.Combine(
                CoupledDrivesCount,
                CoupledDrivesCountLimit,
                AxisTypeErrorGantryAxisIds.GetEnumerableHashCode());
    }
}
