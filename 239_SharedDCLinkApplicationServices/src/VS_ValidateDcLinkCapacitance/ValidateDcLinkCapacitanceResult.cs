/*
 * Holds the outcome of a DC link capacitance check: the computed suitability values, their limits,
 * the per-check validation results and a set of flags. The properties are settable and the class
 * is marked serializable, so it can be filled in after construction. Clone and the equality
 * members treat all four properties as the object's value.
 */
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.DcLinkCapacitance;
using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance
{
    [Serializable]
    public class ValidateDcLinkCapacitanceResult : ICloneable<ValidateDcLinkCapacitanceResult>
    {
        public DcLinkCapacitanceSuitabilityValues SuitabilityValues { get; set; }
        public DcLinkCapacitanceSuitabilityLimits SuitabilityLimits { get; set; }
        /// <summary>
        /// Validation results
        /// </summary>
        public DcLinkCapacitanceValidationResult ValidationResults { get; set; }
        public DcLinkCapacitanceValidationFlags ValidationFlags { get; set; }

        public ValidateDcLinkCapacitanceResult(DcLinkCapacitanceSuitabilityValues suitabilityValues,
            DcLinkCapacitanceSuitabilityLimits suitabilityLimits, DcLinkCapacitanceValidationResult validationResults,
            DcLinkCapacitanceValidationFlags validationFlags)
        {
            SuitabilityValues = suitabilityValues;
            SuitabilityLimits = suitabilityLimits;
            ValidationResults = validationResults;
            ValidationFlags = validationFlags;
        }

        protected bool Equals(ValidateDcLinkCapacitanceResult other)
        {
            // Each member goes through object.Equals, which handles a null on either side before
            // calling the member's own Equals.
            return other != null
                   && Equals(SuitabilityValues, other.SuitabilityValues)
                   && Equals(SuitabilityLimits, other.SuitabilityLimits)
                   && Equals(ValidationResults, other.ValidationResults)
                   && Equals(ValidationFlags, other.ValidationFlags);
        }

        /// <summary>
        /// Starts with all three validation results set to Unknown, so a result that is never
        /// filled in reports no outcome instead of a null. The other three properties stay null.
        /// </summary>
        public ValidateDcLinkCapacitanceResult()
        {
            ValidationResults = new DcLinkCapacitanceValidationResult(ValidationResult.Unknown,
                ValidationResult.Unknown, ValidationResult.Unknown);
        }

        public ValidateDcLinkCapacitanceResult Clone()
        {
            return new ValidateDcLinkCapacitanceResult(SuitabilityValues.CloneSafe(), SuitabilityLimits.CloneSafe(),
                ValidationResults.CloneSafe(), ValidationFlags.CloneSafe());
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ValidateDcLinkCapacitanceResult);
        }

        public override int GetHashCode()
        {
            // Uses the same four members that Equals compares, in the same order as the
            // constructor's parameters.
            return HashCode.Combine(SuitabilityValues, SuitabilityLimits, ValidationResults, ValidationFlags);
        }
    }
}
