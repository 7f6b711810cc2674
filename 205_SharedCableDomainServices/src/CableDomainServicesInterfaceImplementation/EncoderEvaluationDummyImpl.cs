/*
 * Answers every encoder-evaluation query with fixed values: 3 for the total, DQ and per-axis
 * maximum counts, and true for DriveCliqEncoderAllowed. Instances hold no state, so Equals accepts
 * any instance of this type. GetHashCode returns one constant value for every instance, which
 * keeps hashing consistent with that equality.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;

namespace Shared.Cable.DomainServices.CableDomainServicesInterfaceImplementation
{
    public class EncoderEvaluationDummyImpl : EqualityComparerBase<EncoderEvaluationDummyImpl>, IEncoderEvaluation, ICloneable<IEncoderEvaluation>
    {
        public int MaxCount() => 3;

        public int MaxCountForDQ() => 3;

        public int MaxCountPerAxis() => 3;

        public bool DriveCliqEncoderAllowed() => true;

        public IEncoderEvaluation Clone() => new EncoderEvaluationDummyImpl();

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (!(obj is EncoderEvaluationDummyImpl))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = 10007;
                return hashCode;
            }
        }
    }
}
