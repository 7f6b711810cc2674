/*
 * Holds the outcome of validating a DC link braking resistor: the suitability values, their
 * limits, the resistor validation results and a list of per-module results, all as settable
 * properties. Instances compare and hash by value, and Clone builds a new instance from copies of
 * these parts.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.BrakingResistor;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor
{
    [Serializable]
    public class ValidateDcLinkBrakingResistorResult : ICloneable<ValidateDcLinkBrakingResistorResult>
    {
        public BrakingResistorSuitabilityValues SuitabilityValues { get; set; }
        public BrakingResistorSuitabilityLimits SuitabilityLimits { get; set; }
        public BrakingResistorValidationResult ValidationResults { get; set; }
        public List<BrakingModuleValidationResult> BrakingModuleValidationResults { get; set; }

        public ValidateDcLinkBrakingResistorResult(BrakingResistorSuitabilityValues suitabilityValues,
            BrakingResistorSuitabilityLimits suitabilityLimits,
            BrakingResistorValidationResult validationResults,
            List<BrakingModuleValidationResult> moduleIdValidationResult)
        {
            SuitabilityValues = suitabilityValues;
            SuitabilityLimits = suitabilityLimits;
            ValidationResults = validationResults;
            BrakingModuleValidationResults = moduleIdValidationResult;
        }

        /// <summary>
        /// Compares the three single parts with the static object.Equals, so two null parts count
        /// as equal. The module lists are compared element by element through SequenceEqualSafe.
        /// </summary>
        protected bool Equals(ValidateDcLinkBrakingResistorResult other)
        {
            if (other == null)
            {
                return false;
            }

            return Equals(SuitabilityValues, other.SuitabilityValues) && 
                Equals(SuitabilityLimits, other.SuitabilityLimits) && 
                Equals(ValidationResults, other.ValidationResults) && 
                BrakingModuleValidationResults.SequenceEqualSafe(other.BrakingModuleValidationResults);
        }

        /// <summary>
        /// Starts with every validation outcome set to Unknown; the other properties stay null
        /// until they are assigned.
        /// </summary>
        public ValidateDcLinkBrakingResistorResult()
        {
            ValidationResults = new BrakingResistorValidationResult(
                ValidationResult.Unknown,
                ValidationResult.Unknown,
                ValidationResult.Unknown,
                ValidationResult.Unknown);
        }

        public ValidateDcLinkBrakingResistorResult Clone()
        {
            // The module list is copied into a new list, but its elements are the same objects as
            // in the source.
            return new ValidateDcLinkBrakingResistorResult(
                SuitabilityValues?.Clone(),
                SuitabilityLimits?.Clone(),
                ValidationResults?.Clone(),
                BrakingModuleValidationResults != null ? new List<BrakingModuleValidationResult>(BrakingModuleValidationResults) : null
            );
        }

        public override bool Equals(object obj)
        {
            // A null, or an object of any other type, becomes null through the as cast, which the
            // typed overload answers with false.
            return Equals(obj as ValidateDcLinkBrakingResistorResult);
        }

        public override int GetHashCode()
        {
            // The module list is hashed by its contents via GetEnumerableHashCode rather than by
            // reference; a null list contributes null.
            return HashCode.Combine(SuitabilityValues, SuitabilityLimits, ValidationResults, BrakingModuleValidationResults?.GetEnumerableHashCode());
        }
    }
}
