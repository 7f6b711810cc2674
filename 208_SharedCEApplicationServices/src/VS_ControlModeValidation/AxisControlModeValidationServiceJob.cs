/*
 * Checks that each axis's selected control mode is supported by its motor, converter and control
 * unit together, and reports the outcome as one error flag. Execute walks the input entries in
 * order, intersects the three providers' supported-mode sets and tests whether the selected mode
 * is in that intersection. The first failing entry stops the walk.
 */
using System.Threading;

using System.Linq;
using Shared.CE.DomainModel.Validation;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;

namespace Shared.CE.ApplicationServices.VS_ControlModeValidation
{
    /// <summary>
    /// The service job.
    /// </summary>
    public class AxisControlModeValidationServiceJob : ServiceJobExBase<ValidateAxisControlModeInput, ValidateAxisControlModeResult>
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisControlModeValidationServiceJob"/> class.
        /// </summary>
        /// <param name="serviceInfrastructure">The service infrastructure</param>
        public AxisControlModeValidationServiceJob(IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the validation of the axis control mode.
        /// </summary>
        /// <param name="input">The input of a service</param>
        /// <param name="progress">The progress</param>
        /// <param name="cancelToken">The cancel token</param>
        /// <returns>Validation results are returned.</returns>
        public override ValidateAxisControlModeResult Execute(ValidateAxisControlModeInput? input, CancelableProgress<int>? progress, CancellationToken cancelToken)
        {
            if (input == null)
            {
                // A null input yields default flags, and no provider is queried.
                return new ValidateAxisControlModeResult(new AxisControlModeValidationFlags());
            }

            // Starts false, so an empty list of entries reports no error.
            var isControlModeValidationFailed = false;
            foreach (var validateControlModesInput in input.ValidateControlModesInputs)
            {
                // Example: motor {A,B,C}, converter {B,C}, control unit {C} intersect to {C}, so a
                // selected mode of B fails while C passes.
                isControlModeValidationFailed = !validateControlModesInput.MotorControlModeProvider
                    .GetSupportedControlModes()
                    .Intersect(validateControlModesInput.ConverterControlModeProvider
                        .GetSupportedControlModes())
                    .Intersect(validateControlModesInput.ControlUnitControlModeProvider
                        .GetSupportedControlModes())
                    .Contains(validateControlModesInput.SelectedControlMode);

                // The break is needed because the flag is reassigned on every pass, so a later
                // passing entry would otherwise reset a failure to false.
                if (isControlModeValidationFailed)
                {
                    break;
                }
            }
            // True exactly when some entry's selected mode is unsupported.
            var axisControlModeValidationFlags = new AxisControlModeValidationFlags() { ControlModeValidationError = isControlModeValidationFailed };

            return new ValidateAxisControlModeResult(axisControlModeValidationFlags);
        }

        #endregion
    }
}
