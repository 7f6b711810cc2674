/*
 * Wraps the sequence of signal connection variant infos produced by a signal connection variant
 * lookup. Two results are equal when their sequences match element by element, and the hash
 * follows the same contents. Clone returns a new result holding the sequence passed through
 * CloneEnumerable.
 */
using Shared.Cable.ApplicationServices.Common;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;


namespace Shared.Cable.ApplicationServices.SS_GetPossibleSignalConnectionVariants
{
    public sealed class GetPossibleSignalConnectionVariantsResult : EqualityComparerBase<GetPossibleSignalConnectionVariantsResult>,
                                                                    ICloneable<GetPossibleSignalConnectionVariantsResult>
    {
        public IEnumerable<SignalConnectionVariantInfo> ConnectionVariantInfos { get; }
        public GetPossibleSignalConnectionVariantsResult(IEnumerable<SignalConnectionVariantInfo> connectionVariantInfos)
        {
            ConnectionVariantInfos = connectionVariantInfos;
        }


        public GetPossibleSignalConnectionVariantsResult Clone()
        {
            return new GetPossibleSignalConnectionVariantsResult(ConnectionVariantInfos.CloneEnumerable());
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // A sealed type makes this exact-type check equivalent to checking for this class.
            if (obj.GetType() != GetType()) return false;
            return Equals((GetPossibleSignalConnectionVariantsResult)obj);

        }
        /// <summary>
        /// Reached only from Equals(object), which has already ruled out null and other types, so
        /// other needs no null check here.
        /// </summary>
        private bool Equals(GetPossibleSignalConnectionVariantsResult other)
        {
            if (!ConnectionVariantInfos.SequenceEqualSafe(other.ConnectionVariantInfos)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // The hash depends only on the sequence contents, matching the single criterion Equals
            // compares.
            return ConnectionVariantInfos.GetEnumerableHashCode();
        }
    }
}
