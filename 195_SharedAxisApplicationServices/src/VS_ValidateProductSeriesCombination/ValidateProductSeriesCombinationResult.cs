using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.ApplicationServices.VS_ValidateProductSeriesCombination
{
    /// <summary>
    /// Defines the <see cref="ValidateProductSeriesCombinationResult" />.
    /// </summary>
    public class ValidateProductSeriesCombinationResult : ICloneable<ValidateProductSeriesCombinationResult>
    {
        /// <summary>
        /// Gets the OK_RotaryMotorFrequencyConverterCombination.
        /// </summary>
        public ValidationResult OK_RotaryMotorFrequencyConverterCombination { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateProductSeriesCombinationResult"/> class.
        /// </summary>
        /// <param name="result">The result<see cref="ValidationResult"/>.</param>
        public ValidateProductSeriesCombinationResult(ValidationResult result)
        {
            // Holds Undefined when data were missing, otherwise Valid or InValid.
            OK_RotaryMotorFrequencyConverterCombination = result;
        }

        /// <summary>
        /// Clones the data in a new object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public ValidateProductSeriesCombinationResult Clone()
        {
            // The result is reused as is, with no copy made of it.
            return new ValidateProductSeriesCombinationResult(OK_RotaryMotorFrequencyConverterCombination);
        }
    }
}
