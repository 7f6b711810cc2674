/*
 * Carries the outcome of a power connection variant lookup: a sequence of connection variant infos
 * and a flag saying whether a power connector is needed. Equality and hashing use both values,
 * comparing the sequence element by element. Clone builds a new result from the same flag and a
 * sequence passed through CloneEnumerable.
 */
using Shared.Cable.ApplicationServices.Common;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Cable.ApplicationServices.SS_GetPossiblePowerConnectionVariants
{
    public class GetPossiblePowerConnectionVariantsResult : EqualityComparerBase<GetPossiblePowerConnectionVariantsResult>,
                                                            ICloneable<GetPossiblePowerConnectionVariantsResult>
    {
        public IEnumerable<ConnectionVariantInfo> PowerConnectionVariantInfos { get; }
        public bool NeedsPowerConnector { get; }

        public GetPossiblePowerConnectionVariantsResult(IEnumerable<ConnectionVariantInfo> powerConnectionVariantInfos,
                                                        bool needsPowerConnector)
        {
            PowerConnectionVariantInfos = powerConnectionVariantInfos;
            NeedsPowerConnector = needsPowerConnector;
        }

        public GetPossiblePowerConnectionVariantsResult Clone()
        {
            // The flag is a value type and is copied directly; only the sequence goes through
            // CloneEnumerable.
            return new GetPossiblePowerConnectionVariantsResult(PowerConnectionVariantInfos.CloneEnumerable(), NeedsPowerConnector);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The class is not sealed, so an exact type match is required: a derived instance
            // never equals a base instance, even with identical data.
            if (obj.GetType() != GetType()) return false;
            return Equals((GetPossiblePowerConnectionVariantsResult)obj);
        }

        protected bool Equals(GetPossiblePowerConnectionVariantsResult other)
        {
            if (other is null) return false;
            // The cheap flag comparison runs first, so the sequence walk is skipped whenever the
            // flags differ.
            if (NeedsPowerConnector != other.NeedsPowerConnector) return false;

            if (!PowerConnectionVariantInfos.SequenceEqualSafe(other.PowerConnectionVariantInfos)) return false;

            return true;
        }
        public override int GetHashCode()
        {
            // The hash is built from the sequence contents rather than its reference, so two
            // results that compare equal produce the same hash.
            return HashCode.Combine(PowerConnectionVariantInfos.GetEnumerableHashCode(), NeedsPowerConnector.GetHashCode());
        }
    }
}
