using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleDmsEncoderTypes
{
    /// <summary>
    /// - Result of the application service to determine all possible encoder types for a DMS converter.
    /// - Encoder types can be multiple. 
    /// - If no encoder types are found, list is empty.
    /// </summary>
    public class GetPossibleDmsEncoderTypesResult : EqualityComparerBase<GetPossibleDmsEncoderTypesResult>, ICloneable<GetPossibleDmsEncoderTypesResult>
    {
        /// <summary>
        /// - all possible encoder types
        /// </summary>
        public IReadOnlyList<EncoderType> EncoderTypes { get; }

        /// <summary>
        /// - constructor
        /// </summary>
        public GetPossibleDmsEncoderTypesResult(IReadOnlyList<EncoderType> encoderTypes)
        {
            // The list is stored as passed, not copied; Clone makes a separate list.
            EncoderTypes = encoderTypes;
        }

        public GetPossibleDmsEncoderTypesResult Clone() => new GetPossibleDmsEncoderTypesResult(EncoderTypes.CloneList());

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is null)
            {
                return false;
            }

            if (obj is not GetPossibleDmsEncoderTypesResult other)
            {
                return false;
            }

            // Equality depends on order: the same encoder types in a different order are not
            // equal.
            if (!EncoderTypes.SequenceEqualSafe(other.EncoderTypes))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// The hash is computed over the sequence, in line with the order-dependent equality.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(EncoderTypes.GetEnumerableHashCode());
    }
}
