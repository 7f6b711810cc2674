/*
 * Holds the request for the signal cable query: the basic cable order numbers to look up and the
 * cable length the user selected. SS_GetSignalCables requires at least one order number. Clone
 * copies the list, and equality compares the order numbers as a sequence and the length through
 * Compare.Double.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Cable.ApplicationServices.SS_GetSignalCables
{
    public class GetSignalCablesInput : EqualityComparerBase<GetSignalCablesInput>, ICloneable<GetSignalCablesInput>
    {
        /// <summary>
        /// May be null or empty, but SS_GetSignalCables then returns its empty result without a
        /// database lookup.
        /// </summary>
        public IReadOnlyList<string> PossibleBasicCableOrderNumbers { get; }
        public double SelectedCableLength { get; }

        public GetSignalCablesInput(IReadOnlyList<string> possibleBasicCableOrderNumbers, double selectedCableLength)
        {
            PossibleBasicCableOrderNumbers = possibleBasicCableOrderNumbers;
            SelectedCableLength = selectedCableLength;
        }


        /// <summary>
        /// The copy gets its own new List with the same strings, so it does not share the source's
        /// list. This needs a non-null list.
        /// </summary>
        public GetSignalCablesInput Clone()
        {
            return new GetSignalCablesInput(
                possibleBasicCableOrderNumbers: new List<string>(PossibleBasicCableOrderNumbers),
                selectedCableLength: SelectedCableLength);
        }

        #region Equals and GetHashCode Members

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            if (obj is not GetSignalCablesInput objAsT)
            {
                return false;
            }

            // The lists are compared by content through SequenceEqualSafe, not by reference, so
            // separately built lists of the same numbers can match.
            if (!PossibleBasicCableOrderNumbers.SequenceEqualSafe(objAsT.PossibleBasicCableOrderNumbers))
            {
                return false;
            }

            // Lengths are compared through Compare.Double rather than with ==.
            if (!Compare.Double.IsEqual(SelectedCableLength, objAsT.SelectedCableLength))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The list is hashed by content through GetEnumerableHashCode, in line with the content
        /// comparison in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                PossibleBasicCableOrderNumbers.GetEnumerableHashCode(),
                SelectedCableLength);
        }

        #endregion Equals and GetHashCode Members
    }
}
