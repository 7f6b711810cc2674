/*
 * Wraps a single ValidationResult for a motor and converter pairing, with value equality and
 * cloning. The property is required and init-only, so an object initializer must set it and it
 * cannot change afterwards.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common.Validation
{
    public sealed class DimensioningStatusMotorConverterCombination : EqualityComparerBase<DimensioningStatusMotorConverterCombination>,
                                                                      ICloneable<DimensioningStatusMotorConverterCombination>
    {
        public required ValidationResult ValidationResult { get; init; }

        /// <summary>
        /// Builds the copy with an object initializer, which satisfies the required member.
        /// </summary>
        public DimensioningStatusMotorConverterCombination Clone()
        {
            return new DimensioningStatusMotorConverterCombination
            {
                ValidationResult = ValidationResult
            };
        }

        /// <summary>
        /// Two instances are equal when their single result values are equal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not DimensioningStatusMotorConverterCombination other)
                return false;

            return ValidationResult == other.ValidationResult;
        }

        /// <summary>
        /// The hash comes from the single result only, which matches Equals.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(ValidationResult);
    }
}
