/*
 * Immutable result of the power suitability check. It holds the optional summed power values, the
 * optional per-value flags and the overall verdict. Clone copies nested objects only when they are
 * present. Equals and GetHashCode use the same three members, so equal results hash alike.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel;
using System;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability
{
    public class ValidateDcLinkPowerSuitabilityResult : EqualityComparerBase<ValidateDcLinkPowerSuitabilityResult>,
                                                        ICloneable<ValidateDcLinkPowerSuitabilityResult>
    {
        /// <summary>
        /// Null when the calculation gave no power values.
        /// </summary>
        public CalculatedPowerValues? PowerSuitabilityValues { get; }

        /// <summary>
        /// Set on every result the service builds, even when the power values are null.
        /// </summary>
        public CalculatedPowerValuesValidation? PowerSuitabilityValuesValidation { get; }

        public ValidationResult PowerSuitabilityValidationResult { get; }

        public ValidateDcLinkPowerSuitabilityResult(CalculatedPowerValues? powerSuitabilityValues,
            CalculatedPowerValuesValidation? powerSuitabilityValuesValidation,
            ValidationResult powerSuitabilityValidationResult)
        {
            PowerSuitabilityValues = powerSuitabilityValues;
            PowerSuitabilityValuesValidation = powerSuitabilityValuesValidation;
            PowerSuitabilityValidationResult = powerSuitabilityValidationResult;
        }

        /// <summary>
        /// The null-conditional Clone calls keep absent members null instead of throwing.
        /// </summary>
        public ValidateDcLinkPowerSuitabilityResult Clone()
        {
            return new ValidateDcLinkPowerSuitabilityResult(PowerSuitabilityValues?.Clone(),
                                                            PowerSuitabilityValuesValidation?.Clone(),
                                                            PowerSuitabilityValidationResult);
        }

        /// <summary>
        /// Null is never equal and the same reference always is; otherwise all three members are
        /// compared.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Nested objects are compared with ObjectsEqual, the verdict as an enum value.
            return obj is ValidateDcLinkPowerSuitabilityResult result
                && PowerSuitabilityValues.ObjectsEqual(result.PowerSuitabilityValues)
                && PowerSuitabilityValuesValidation.ObjectsEqual(result.PowerSuitabilityValuesValidation)
                && PowerSuitabilityValidationResult == result.PowerSuitabilityValidationResult;
        }

        /// <summary>
        /// Combines exactly the members Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(PowerSuitabilityValues,
                                    PowerSuitabilityValuesValidation,
                                    PowerSuitabilityValidationResult);
        }
    }
}
