/*
 * Holds one validation result for each of the four base power values of CalculatedPowerValues:
 * continuous, maximum, regenerative continuous and regenerative maximum. Equality requires all
 * four results to match with ==, the hash combines the same four, and Clone builds a new instance
 * from the current results.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainModel
{
    using System;

    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel;
    using Siemens.Sizer.Significance.Compare;

    public class CalculatedPowerValuesValidation : EqualityComparerBase<CalculatedPowerValuesValidation>, ICloneable<CalculatedPowerValuesValidation>
    {
        public ValidationResult ContinuousPowerValid { get; set; }

        public ValidationResult MaxPowerValid { get; set; }

        public ValidationResult RegenerativeContinuousPowerValid { get; set; }

        public ValidationResult RegenerativeMaxPowerValid { get; set; }

        /// <summary>
        /// Leaves all four results at their default, for callers that set the properties
        /// afterwards.
        /// </summary>
        public CalculatedPowerValuesValidation()
        {
        }

        public CalculatedPowerValuesValidation(ValidationResult continuousPowerValid, ValidationResult maxPowerValid, ValidationResult regenerativeContinuousPowerValid, ValidationResult regenerativeMaxPowerValid)
        {
            ContinuousPowerValid = continuousPowerValid;
            MaxPowerValid = maxPowerValid;
            RegenerativeContinuousPowerValid = regenerativeContinuousPowerValid;
            RegenerativeMaxPowerValid = regenerativeMaxPowerValid;
        }

        /// <summary>
        /// Passes the four results to the constructor as they are; there is no other state to copy.
        /// </summary>
        public CalculatedPowerValuesValidation Clone()
        {
            return new CalculatedPowerValuesValidation(ContinuousPowerValid, MaxPowerValid, RegenerativeContinuousPowerValid, RegenerativeMaxPowerValid);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj is not CalculatedPowerValuesValidation other) return false;
            // Compares the same four members that GetHashCode combines, using the == operator of
            // ValidationResult, and fails on the first that differs.
            return ContinuousPowerValid == other.ContinuousPowerValid
                   && MaxPowerValid == other.MaxPowerValid
                   && RegenerativeContinuousPowerValid == other.RegenerativeContinuousPowerValid
                   && RegenerativeMaxPowerValid == other.RegenerativeMaxPowerValid;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ContinuousPowerValid, MaxPowerValid, RegenerativeContinuousPowerValid, RegenerativeMaxPowerValid);
        }
    }
}
