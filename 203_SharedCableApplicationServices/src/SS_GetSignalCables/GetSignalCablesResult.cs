/*
 * Holds the answer of the signal cable query: a flag telling whether the database returned any
 * cable for the requested order numbers, and the cables that fit the selected length. Clone copies
 * the cable list element by element. Equality compares the flag and the list as a sequence.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Cable.ApplicationServices.SS_GetSignalCables
{
    public class GetSignalCablesResult : EqualityComparerBase<GetSignalCablesResult>, ICloneable<GetSignalCablesResult>
    {
        /// <summary>
        /// False when the input was rejected or the database returned nothing. True when cables
        /// were found, even if none of them fit the selected length and SignalCables is empty.
        /// </summary>
        public bool AreCablesAvailableInDatabase { get; }

        /// <summary>
        /// SS_GetSignalCables passes a sorted List, so the order here is the sort order it applied.
        /// </summary>
        public IEnumerable<SignalCable4Dim> SignalCables { get; }

        public GetSignalCablesResult(
            bool areCablesAvailable,
            IEnumerable<SignalCable4Dim> signalCables)
        {
            AreCablesAvailableInDatabase = areCablesAvailable;
            SignalCables = signalCables;
        }

        /// <summary>
        /// CloneEnumerable copies the cables rather than sharing them with the source.
        /// </summary>
        public GetSignalCablesResult Clone()
        {
            return new GetSignalCablesResult(
                areCablesAvailable: AreCablesAvailableInDatabase,
                signalCables: SignalCables.CloneEnumerable());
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

            if (obj is not GetSignalCablesResult objAsT)
            {
                return false;
            }

            // Two results with the same cables but different availability flags are not equal.
            if (AreCablesAvailableInDatabase != objAsT.AreCablesAvailableInDatabase)
            {
                return false;
            }

            if (!SignalCables.SequenceEqualSafe(objAsT.SignalCables))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines the flag with a content hash of the list, matching the sequence comparison in
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                AreCablesAvailableInDatabase,
                SignalCables.GetEnumerableHashCode());
        }

        #endregion Equals and GetHashCode Members
    }
}
